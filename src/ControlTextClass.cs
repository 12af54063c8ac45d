/*
 * Base for text counters: on Start and on each account-changed message, it writes getValue into
 * the ObjectText on the same object and redraws it.
 */
using UnityEngine;

public class ControlTextClass : TouchObject {
    protected string MY_MESSAGE = "MESSAGE_ACCOUNT_CHANGED";

    private ObjectText txt;

    void Start() {
        this.txt = this.GetComponent<ObjectText>();
        this.txt.setTextAll( this.getValue() );
        this.txt.redraw();
    }


    /// <summary>
    /// Subclasses override this; the base shows an empty string.
    /// </summary>
    protected virtual string getValue() {
        return string.Empty;
    }

    protected override void CatchMessage( string message ) {
        if ( message == this.MY_MESSAGE ) {
            this.txt.setTextAll( this.getValue() );
            this.txt.redraw();
        }
    }
}
