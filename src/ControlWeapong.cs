/*
 * Drives one weapon slot button. SetWeapong binds the slot to a weapon record, draws its icon and
 * count, and hooks taps on the slot and on its add button. Update polls the owned count to redraw
 * and to switch the slot on or off. Slots coordinate through SET_WEAPONG messages that carry the
 * chosen id, so a slot turns itself off when another is chosen. START-GAME ends prepareMode, after
 * which selections take effect at once.
 */
using UnityEngine;

public class ControlWeapong : MenuClass {

    private RecordWeapong weapong;

    private GameObject buttonAdd;

    private bool isOn;
    /// <summary>
    /// Last drawn count; it stays at -1 until a weapon is set.
    /// </summary>
    private int lastCount = -1;

    /// <summary>
    /// True until START-GAME; while it is set, weapons with a positive lifetime are not switched on
    /// by taps, and count changes do not toggle the add button.
    /// </summary>
    private bool prepareMode = true;


    void Awake() {
        this.buttonAdd = this.findWithNameDeep( "button-add" );
    }

    public void SetWeapong( string weapong_id ) {
        this.weapong = WEAPONGS.GetRecordWeapong( weapong_id );

        if ( this.weapong != null ) {
            this.lastCount = (int) ACCOUNT.GetWeapongCount( this.weapong.id ) ;
            this.Redraw( this.weapong.visual, this.lastCount );
        }
        else {
            this.Redraw( "gun", -1 );
        }
        if ( this.buttonAdd != null ) {
            TouchObject to = this.buttonAdd.GetComponent<TouchObject>();
            if ( to == null ) {
                to = this.buttonAdd.AddComponent<TouchObject>();
            }

            // The add button gets a TouchObject if it has none, and so does the slot itself below,
            // so both always have a tap handler.
            to.onTapActionExtern = this.OnAdd;
        }      

        
        TouchObject tp = this.gameObject.GetComponent<TouchObject>();
        if ( tp == null ) {
            tp = this.gameObject.AddComponent<TouchObject>();
        }
        tp.onTapActionExtern = this.OnClick;
    }

    private void Redraw () {
        if ( this.weapong == null ) {
            this.Redraw( "gun", -1 );
        }
        else {
            string skin = this.weapong.visual;
            int n = (int) ACCOUNT.GetWeapongCount( this.weapong.id );

            this.Redraw( skin, n );
        }
    }

    private void Redraw ( string skin, int count ) {
        string countText = count.ToString();
        // A negative count shows no number and zero shows dashes, so the slot without a weapon,
        // drawn with -1, has no count.
        if ( count < 0 ) {
            countText = string.Empty;
        }
        if ( count == 0 ) {
            countText = "---";
        }
        this.SetText( "txt-count", countText );

        if ( !skin.Contains( ".png" ) ) {
            skin += ".png";
        }
        this.SetPicture( "icon", skin );

        string bg = "button-circle.png";
        if ( this.isOn ) {
            bg = "button-circle-on.png";
        }

        gameObject.GetComponent<SpriteTextureMap2D>().setPictureName( bg );

    }



    void Update() {
        if ( this.weapong != null ) {
            uint n = ACCOUNT.GetWeapongCount( this.weapong.id );

            // Count changes, such as a purchase, are caught by polling each frame.
            if ( n != this.lastCount ) {
                if ( !this.prepareMode ) { 
                    if ( n < 1 ) {
                        this.buttonAdd.SetActive( true );    
                    }
                    else {
                        this.buttonAdd.SetActive( false );    
                    }
                }


                if ( n > this.lastCount ) {
                    // A count increase selects the weapon at once when it has no lifetime or the
                    // game has started.
                    if ( this.weapong.lifetime <= 0 || !this.prepareMode ) {
                        this.SetOn( true );
                        this.SendSetWeapongMessage( true );
                    }
                }

                this.lastCount = (int) n;
                this.Redraw( this.weapong.visual, this.lastCount );
            }

            // Running out while selected turns the slot off and broadcasts an empty choice.
            if ( n < 1 && this.isOn ) {
                this.SetOn( false );
                this.SendSetWeapongMessage( false );
            }
        }
    }

    void OnAdd() {
        if ( !this.isOn ) {
            this.SendSetWeapongMessage( false );
        }
        if ( this.weapong != null ) {
            PUBLIC.OutMenuBuy( this.weapong.id );
        }
    }

    void OnClick() {
        Debug.Log( "---->>> pause:" + GAME.pauseCount.ToString() );
        // Taps are ignored while the game is paused.
        if ( GAME.pauseCount <= 0 ) {
            if ( this.weapong != null ) {
                if ( this.lastCount > 0 ) {
                    if ( !this.prepareMode || this.weapong.lifetime <= 0 ) {
                        this.isOn = !this.isOn;
                        this.SendSetWeapongMessage( this.isOn );

                    }
                    //отложенный выбор оружия
                    else {
                        PUBLIC.OutMenu( "MENU-WEAPONG-WARNING" );
                    }
                }
                //просим купить
                else  {
                    this.OnAdd() ;
                }
            }
            //по умолчанию
            else {
                // The slot without a weapon selects itself and broadcasts an empty id, which turns
                // off every slot that has a weapon.
                this.isOn = true;
                this.SendSetWeapongMessage( false );
            }

            this.Redraw();
        }
    }

    public void SetOn( bool isOn ) {
        this.isOn = isOn;
        this.Redraw();
    }

    void SendSetWeapongMessage( bool active ) {
        // A slot that is inactive or has no weapon sends an empty id, meaning no weapon is chosen.
        string id = this.weapong != null ? this.weapong.id : string.Empty;
        if ( !active ) {
            id = string.Empty;
        }

        this.SendMessage( "SET_WEAPONG:" + id );
    }

    protected override void CatchMessage( string message ) {

        if ( message.Contains( "SET_WEAPONG" ) ) {
            string weapongID = message.Replace( "SET_WEAPONG:", string.Empty );
            // An empty id becomes null. A weapon slot then differs from it and turns off, while
            // the slot without a weapon keeps its state.
            if ( weapongID != null && weapongID.Length < 1 ) {
                weapongID = null;
            }

            if ( this.weapong == null && weapongID != null ) {
                this.SetOn( false );
            }

            else if ( this.weapong != null && weapongID != this.weapong.id ) {
                this.SetOn( false );
            }

        }

        // At game start, this hides the add button when stock remains, deselects the slot,
        // announces no choice, and leaves prepareMode.
        if ( message == "START-GAME" && this.buttonAdd != null ) {
            if ( this.lastCount > 0 ) {
                this.buttonAdd.SetActive( false );
            }
            this.SetOn( false );



            if ( this.weapong != null ) {
                this.SendSetWeapongMessage( false );
            }

            this.prepareMode = false;
        }
    }

}
