/*
 * Base for popup menus that pause the game while they exist: Start raises GAME.pauseCount and
 * OnDestroy lowers it, never below zero. Subclasses register close messages in init. A matching
 * message sets toKill, and the next Update runs onClose and then deletes the menu.
 */
using UnityEngine;
using System.Collections;

public class Menu : MenuClass {
    protected bool toKill;
    protected ArrayList messagesToClose = new ArrayList();

    // Use this for initialization
    protected void Start () {
        GAME.pauseCount++;
        
        init();
        // The close button's tap message is registered after init, so entries added by subclasses
        // come first in the list.
        GameObject buttton_exit = findWithNameDeep("button-close");
        if (buttton_exit != null) {
            TouchObject touch = buttton_exit.GetComponent<TouchObject>();
            if (touch != null) {
                messagesToClose.Add(touch.onTapMessage);
            }
        }
    }
    protected virtual void init() {
    }

    // Update is called once per frame
    protected void Update () {
        if (toKill) {
            onClose();
            Delete();
        }
    }
    protected virtual void onClose() {
    }

    protected void OnDestroy() {
        GAME.pauseCount = Mathf.Max(0, GAME.pauseCount - 1);
    }

    protected virtual void CatchMessage_This(string message) {
    }
    protected override void CatchMessage(string message) {
        for (int i = 0; i < messagesToClose.Count; i++) {
            if (message == (string)messagesToClose[i]) {
                toKill = true;
            }
        }

        CatchMessage_This(message);
    }
}
