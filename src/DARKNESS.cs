/*
 * Fades a single shared overlay in or out over 0.3 seconds. DarknessStart creates the overlay on
 * first use from the DARKNESS resource, placed in front of the main camera. It then has iTween
 * fade the overlay and call a completion method on the overlay's own DARKNESS component, passing
 * along the callback. Fading to zero also deletes the overlay afterwards.
 */
using UnityEngine;
using System;

public class DARKNESS : ObjBase {

    protected static GameObject darkness = null;

    public static void DarknessOn( Action callback ) {
        DARKNESS.DarknessStart( 0f, 1f, callback );
    }

    public static void DarknessOff( Action callback ) {
        // A start alpha of -1 leaves the current alpha, so fading out continues from wherever the
        // overlay is.
        DARKNESS.DarknessStart( -1f, 0f, callback );
    }


    public static void DarknessStart( float alphaFrom, float alphaTo, Action callback ) {

        // Substitutes a stand-alone handler so the completion method always has a callback to run.
        if ( callback == null ) {
            callback = DARKNESS.NoCallback;
        }

        if ( DARKNESS.darkness == null ) {
            DARKNESS.initROOT();

            DARKNESS.darkness = UnityEngine.Object.Instantiate(
                Resources.Load( "DARKNESS" ),
                Camera.mainCamera.transform.position + Vector3.forward * 2,
                Camera.mainCamera.transform.rotation
            ) as GameObject;

            DARKNESS.darkness.AddComponent<DARKNESS>();

            if ( DARKNESS.darkness.collider == null ) {
                DARKNESS.darkness.AddComponent<BoxCollider>();
            }

            DARKNESS.darkness.transform.parent = ObjBase.ROOT.transform;
        }

        string func = "onDarknessComplete";

        // A target alpha of 0 sends completion to the method that also deletes the overlay.
        if ( alphaTo == 0 ) {
            func = "onDarknessOffComplete";
        }

        if ( alphaFrom >= 0 ) {
            DARKNESS.darkness.GetComponent<Sprite2D>().setAlpha( alphaFrom );
        }

        iTween.FadeTo( DARKNESS.darkness, iTween.Hash(
                    "alpha", alphaTo,
                    "time", 0.3f,
                    "easetype", "linear",
                    "oncompletetarget", DARKNESS.darkness,
                    "oncomplete", func,
                    "oncompleteparams", callback
                ) );
    }

    /// <summary>
    /// Runs the callback before deleting, so it fires even though the overlay goes away.
    /// </summary>
    public void onDarknessOffComplete( Action callback ) {
        this.onDarknessComplete( callback );

        if ( DARKNESS.darkness != null ) {
            DARKNESS.Delete( DARKNESS.darkness );
        }
    }

    public void onDarknessComplete( Action callback ) {
        if ( callback != null ) {
            callback();
        }
    }



    public static void NoCallback() {
        Debug.Log( "zzzzz" );
    }

}
