/*
 * Arena pause menu. The replay, exit and language buttons close it. When it starts, initButtons
 * sets the sound, music and language toggles to match the current settings.
 */
using UnityEngine;
using System;

public class MenuArenaPause : Menu {

    void initButtons() {
        // Each toggle is set on (true) when its setting is active: sound not muted, music not
        // muted, and any language other than RUSSIAN.
        if (mute) {
            SetButtonStart("button-sound", false);
        } else {
            SetButtonStart("button-sound", true);
        }
        if (SoundManager.MANAGER.isMuted()) {
            SetButtonStart("button-music", false);
        } else {
            SetButtonStart("button-music", true);
        }
        if (PUBLIC.Language() == "RUSSIAN") {
            SetButtonStart("button-language", false);
        } else {
            SetButtonStart("button-language", true);
        }
    }

    /// <summary>
    /// Updates both button kinds when present: ObjectButtonSprite gets state 1 for true and 0 for
    /// false, and ObjectButtonSimple gets SetOn(state). Missing buttons or components are skipped.
    /// </summary>
    void SetButtonStart(String btnName, bool state) {
        GameObject btn = findWithNameDeep(btnName);
        if (btn != null) {
            ObjectButtonSprite buttonSprite = btn.GetComponent<ObjectButtonSprite>();
            if (buttonSprite != null) {
                if (state) {
                    buttonSprite.setState(1);
                } else {
                    buttonSprite.setState(0);
                }
            }
            ObjectButtonSimple buttonSimple = btn.GetComponent<ObjectButtonSimple>();
            if (buttonSimple != null) {
                buttonSimple.SetOn(state);
            }
        }
    }
    /// <summary>
    /// Runs from Menu.Start before the close button is registered. Each button found here must
    /// carry a TouchObject.
    /// </summary>
    protected override void init() {
        GameObject button = findWithNameDeep("button-replay");
        if (button != null) {
            messagesToClose.Add(button.GetComponent<TouchObject>().onTapMessage);
        }
        button = findWithNameDeep("button-exit");
        if (button != null) {
            messagesToClose.Add(button.GetComponent<TouchObject>().onTapMessage);
        }
        button = findWithNameDeep("button-language");
        if (button != null) {
            messagesToClose.Add(button.GetComponent<TouchObject>().onTapMessage);
        }
        initButtons();
    }
}
