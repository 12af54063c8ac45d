/*
 * Pages a set of map pages sideways like a carousel. Start collects the numerically named child
 * pages and their starting positions, wires the two arrow buttons, picks the opening page from the
 * current arena or from the count of completed arenas, and snaps there. The arrow handlers change
 * currPanelN and tween every page by the same offset from its stored start. UpdateArrowsState,
 * which also runs every frame, greys out and disables whichever arrow would leave the page range.
 */
using UnityEngine;
using System.Collections;

public class ControlMap : ObjBase {

    public AudioClip actionSound;

    private int currPanelN = 0;

    private GameObject[] pages;

    private Vector3[] pagesPos;

    /// <summary>
    /// Number of arenas per page; it is used only to pick the opening page.
    /// </summary>
    public int screensOnPage = 12;

    private ObjectButtonSprite buttonLeft;
    private ObjectButtonSprite buttonRight;

    /// <summary>
    /// Horizontal distance in world units between pages; page n is shown when every page is shifted
    /// n * step to the left.
    /// </summary>
    private int step = 768;

    void Start() {
        this.pages = this.GetPageList();
        this.pagesPos = new Vector3[this.pages.Length];

        for (int q = 0; q < this.pages.Length; q++) {
            this.pagesPos[q] = this.pages[q].transform.position;
        }

        this.buttonLeft = this.findWithNameDeep( "button-left" ).GetComponent<ObjectButtonSprite>();
        this.buttonLeft.onTapActionExtern = this.OnClickLeft;

        this.buttonRight = this.findWithNameDeep( "button-right" ).GetComponent<ObjectButtonSprite>();
        this.buttonRight.onTapActionExtern = this.OnClickRight;

        // With an arena selected, an arena that already has stars moves the target one slot on, so
        // the page holding the next arena opens. Example: index 11 with stars becomes 12, and 12 /
        // 12 opens page 1.
        if ( GAME.arenaID != null ) {
            int arenaIndex = MAPS.GetArenaIndex( GAME.arenaID );

             if ( ACCOUNT.GetStars( GAME.arenaID ) > 0 ) {
                arenaIndex++;
            }


            // Both operands are int, so the division already truncates before FloorToInt.
            this.currPanelN = Mathf.FloorToInt( arenaIndex/ this.screensOnPage );
        }
        else {
            this.currPanelN = Mathf.FloorToInt( ACCOUNT.GetCompleteArenaCount() / this.screensOnPage );
        }
        // Clamps a high index, such as when every arena is complete, to the last page.
        this.currPanelN = Mathf.Min( this.currPanelN, this.pages.Length - 1 );

        this.MoveTo( this.currPanelN, 0f );

        this.UpdateArrowsState();

    }


    /// <summary>
    /// Keeps only children whose names parse as integers, in child order, and returns null when
    /// there are none.
    /// </summary>
    private GameObject[] GetPageList() {
        ArrayList pageList = new ArrayList();

        for ( int q = 0; q < this.transform.childCount; q++ ) {
            GameObject page = this.transform.GetChild( q ).gameObject;

            int pageNumber = 0;
            if ( int.TryParse( page.name, out pageNumber  ) ) {
                pageList.Add( page );
            }

        }

        if (pageList.Count < 1) {
            return null;
        }

        GameObject[] pages = new GameObject[ pageList.Count ];
        for ( int q = 0; q < pageList.Count; q++ ) {
            pages[q] = (GameObject) pageList[q];
        }

        return pages;

    }


    void OnClickLeft() {
        if ( this.currPanelN > 0 ) {
            this.currPanelN--;
            this.MoveTo( this.currPanelN );
            this.playAudio(this.actionSound);

        }

        this.UpdateArrowsState();
    }

    void OnClickRight() {
        if ( this.currPanelN < this.pages.Length  -1 ) {
            this.currPanelN++;
            this.MoveTo( this.currPanelN );
            this.playAudio(this.actionSound);

        }

        this.UpdateArrowsState();
    }


    void MoveTo( int n ) {
        this.MoveTo( n, 0.5f );
    }

    void MoveTo( int n, float time ) {
        for ( int q = 0; q < this.pages.Length; q++ ) {
            // Offsets are taken from the positions saved in Start, not the current ones, so a
            // tween interrupted midway still ends in the right place. For example, n = 2 moves
            // every page 1536 units left of its start.
            iTween.MoveTo( this.pages[q], iTween.Hash( "position", this.pagesPos[q] + (n * this.step) * Vector3.left , "time", time , "easetype", "linear" ) );
        }
    }


    void Update() {
        this.UpdateArrowsState();
    }


    void UpdateArrowsState() {
        if ( this.currPanelN == 0 )  {
            this.buttonLeft.setState( 0 );
            this.buttonLeft.collider.enabled = false;
        }
        else {
            this.buttonLeft.setState( 1 );
            this.buttonLeft.collider.enabled = true;
        }

        if ( this.currPanelN < this.pages.Length -1  )  {
            this.buttonRight.setState( 1 );
            this.buttonRight.collider.enabled = true;
        }
        else {
            this.buttonRight.setState( 0 );
            this.buttonRight.collider.enabled = false;
        }

    }


}
