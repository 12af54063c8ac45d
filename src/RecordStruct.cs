/*
 * Serializable records for weapons, teammates, equipment, fighters and maps. RecordFighter turns
 * its id and description keys into localized text through RecordLocalization and can build a
 * duplicate of itself.
 */
using UnityEngine;
using System;


	[Serializable]
	public class Weapong
	{
		public string id;
		public uint count;
	}
	[Serializable]
	public class Teammate
	{
		public string fighter_id;
		public string[] item_ids;
	}
	
	
	[Serializable]
	public class RecordEquipment
	{
		public string helmet_id;
		public string armor_id;
		public string weapong_id;
		public string shield_id;
	}
	
	[Serializable]
	public class RecordFighter
	{
		public string id;
		
		public string ammo_id;
		public float ammo_dt;
		
		public string piece_id;
		public float piece_count;
		
		public float prepare_time;
		public string visual;
		
		public RecordStats      stats;
		public RecordEquipment  equipment;
		
		public string action_id;
        public bool   die_on_hit;
		public string description;
		

		public string getName(){
			return RecordLocalization.getStringLoc(id).getString();
		}
		public string getDescription(){
			// The description field is a localization key; when empty, the key id + ":about" is
			// used instead.
			var desc=description;
			var def = id + ":about";
			if(description==null || description.Length<1)
				desc=RecordLocalization.getStringLoc(def).getString();	
			else desc=RecordLocalization.getStringLoc(description).getString();
			// A lookup that returns the "id:about" key itself, e.g. "orc:about" for id "orc",
			// falls back to the "desc-default" text.
			if(desc == def)
				desc=RecordLocalization.getStringLoc("desc-default").getString();	
			return desc;
		}
		
		public RecordFighter getCopy()
		{
			// The new record uses the value from stats.getCopy(), but equipment is the same object
			// as in the source, so changes to it show in both records.
			return new RecordFighter{
				id=id,
				ammo_id=ammo_id,
				ammo_dt=ammo_dt,

				piece_id=piece_id,
				piece_count=piece_count,
				
				prepare_time=prepare_time,
				visual=visual,
				
				stats=stats.getCopy(),

                equipment = equipment,
				action_id=action_id,
				die_on_hit=die_on_hit,
				description=description
			};
		}
	}
	
	
	[Serializable]
	public class RecordMap
	{
		public string id;
		public string name;
		public string visual;
		public RecordArena[] arenas;
	}
