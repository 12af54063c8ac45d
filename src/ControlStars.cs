/*
 * Shows the stars earned out of three per arena, as "earned/maximum".
 */
using UnityEngine;

public class ControlStars : ControlTextClass {

    protected override string getValue() {
        return ACCOUNT.GetStars().ToString() + "/" + (MAPS.GetArenaCount() * 3).ToString();
    }
}
