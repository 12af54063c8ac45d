/*
 * Drives a name label and a health readout built from child objects. Awake must find those
 * children by name before setName or setHealth is called.
 */
using UnityEngine;

public class FighterState : ObjBase
{
	private ObjectText txtName;
	private ObjectText txtHealth;

	private GameObject healthLine;

	private void Awake()
	{
		this.txtHealth = this.findWithNameDeep("text-count").GetComponent<ObjectText>();
		this.txtName = this.findWithNameDeep("text-name").GetComponent<ObjectText>();

		this.healthLine = this.findWithNameDeep("filler");
	}

	public void setName(string strName)
	{
		this.txtName.setTextAll(strName);
		this.txtName.ToRedraw();
	}

	/// <summary>
	/// Once red is true the filler sprite stays red, because nothing here switches it back.
	/// </summary>
	public void setHealth(float health, float healthMax, bool red)
	{
		if (red)
		{
			this.healthLine.GetComponent<SpriteTextureMap2D>().setPictureName("hpbar-filler-red.png");
		}
		this.setHealth(health, healthMax);
	}

	public void setHealth(float health, float healthMax)
	{
		// The label shows health rounded to a whole number.
		string strHealth = Mathf.Round(health).ToString();
		this.txtHealth.setTextAll(strHealth);
		this.txtHealth.ToRedraw();

		// Skipping healthMax <= 0 avoids dividing by zero. The bar's x scale is health/healthMax
		// capped at 1, so 30 of 120 gives 0.25.
		if (this.healthLine != null && healthMax > 0)
		{
			this.healthLine.transform.localScale = new Vector3(Mathf.Min(1,health / healthMax), 1, 1);
		}
	}
}
