/*
 * Moves a debris piece under gravity in the XY plane, spinning only about Z. It deletes the piece
 * once it leaves a box of ±400 by ±600 units or after lifeTime seconds.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class ExplosionPiece : ObjBase {
    /// <summary>
    /// The default is so large that, unless setLifeTime is called, only the bounds remove a piece
    /// in practice.
    /// </summary>
    public float lifeTime = 10000000.0f;

    private float dTime;

    void Start() {
        this.rigidbody.useGravity = true;

        this.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

    void Update() {
        Vector3 P = this.transform.position;
        if ( P.x > 400 || P.x < -400  ) {
            this.delete();
        }

        if ( P.y > 600 || P.y < -600 ) {
            this.delete();
        }

        this.dTime += Time.deltaTime;

        if ( this.dTime >= this.lifeTime ) {
            this.dTime = 0;
            this.delete();
        }
    }

    public void setLifeTime( float time ) {
        this.lifeTime = time;
    }
}
