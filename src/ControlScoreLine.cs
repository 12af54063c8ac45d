/*
 * Draws a score bar with three star markers. Start finds the stars, the line and the text by name,
 * and records the first and third star positions as the ends of the track. SetScore stores new
 * values and calls Redraw only when something changed. Redraw updates the text, scales the bar,
 * and places and shows the stars by threshold.
 */
using UnityEngine;

public class ControlScoreLine : ObjBase {
    private GameObject[] stars;
    private GameObject line;

    private ObjectText txtScore;

    private uint score = 0;

    /// <summary>
    /// Thresholds for each star; scoreStar3 is also the score at which the bar is full.
    /// </summary>
    private uint scoreStar1 = 0;
    private uint scoreStar2 = 50;
    private uint scoreStar3 = 100;

    private Vector3 posZero;
    private Vector3 posMax;

    void Start() {
        this.stars = new GameObject[3];
        this.stars[0] = this.findWithNameDeep( "star-1" );
        this.stars[1] = this.findWithNameDeep( "star-2" );
        this.stars[2] = this.findWithNameDeep( "star-3" );
        this.line = this.findWithNameDeep( "line" );

        this.txtScore = this.findWithNameDeep( "txt-score" ).GetComponent<ObjectText>();

        this.posZero = this.stars[0].transform.position;
        this.posMax = this.stars[2].transform.position;

        this.Redraw();

    }

    void Redraw() {
        // These null checks let SetScore run before Start without failing; it then only stores the
        // values, and Start draws them.
        if ( this.txtScore != null ){
            this.txtScore.setTextAll( this.score.ToString() );
            this.txtScore.ToRedraw();
        }

        if ( this.line != null ) {
            // Fill is score divided by the third threshold, capped at 1: 25 of 100 gives 0.25, and
            // 150 gives 1.
            float kScaleX =  Mathf.Min( 1, (float) this.score / (float) this.scoreStar3  );
            this.line.transform.localScale = new Vector3( kScaleX, 1, 1 );
        }

        if ( this.stars != null ) {
            this.PlaceStars();
            // With the default first threshold of 0, the first star is always shown, because score
            // is unsigned.
            if ( this.score >= this.scoreStar1 ) {
                this.stars[0].SetActive( true );
            }
            else {
                this.stars[0].SetActive( false );
            }

            if ( this.score >= this.scoreStar2 ) {
                this.stars[1].SetActive( true );
            }
            else {
                this.stars[1].SetActive( false );
            }

            if ( this.score >= this.scoreStar3 ) {
                this.stars[2].SetActive( true );
            }
            else {
                this.stars[2].SetActive( false );
            }
        }

    }


    /// <summary>
    /// Places the first two stars in proportion along the track; with thresholds 0, 50 and 100,
    /// star 1 sits at the start and star 2 halfway. The third star stays where Start found it.
    /// </summary>
    void PlaceStars() {
        this.stars[0].transform.position = this.posZero + ( this.posMax - this.posZero ) * this.scoreStar1/this.scoreStar3;
        this.stars[1].transform.position = this.posZero + ( this.posMax - this.posZero ) * this.scoreStar2/this.scoreStar3;
    }

    public void SetScore( uint score, uint scoreStar1, uint scoreStar2, uint scoreStar3 ) {
        if ( score != this.score ||
            scoreStar1 != this.scoreStar1 ||
            scoreStar2 != this.scoreStar2 ||
            scoreStar3 != this.scoreStar3
            ) {
            this.score = score;

            // A zero threshold keeps the current one, which is how the one-argument overload
            // changes only the score.
            if ( scoreStar1 > 0 ) {
                this.scoreStar1 = scoreStar1;
            }

            if ( scoreStar2 > 0 ) {
                this.scoreStar2 = scoreStar2;
            }

            if ( scoreStar3 > 0 ) {
                this.scoreStar3 = scoreStar3;
            }

            this.Redraw();
        }
    }

    public void SetScore( uint score ) {
        this.SetScore( score, 0, 0, 0 );
    }



}
