using UnityEngine;
using System;

/// <summary>
/// Arena results popup: Init stores the award, the current result and the best result, then
/// redraws. The replay and more buttons close it.
/// </summary>
public class MenuArenaWin : Menu {
    private RecordAward award;
    private ArenaResult result;
    private ArenaResult bestResult;
	
	/// <summary>
	/// Any argument may be null; Redraw then hides or dashes out the matching parts of the layout.
	/// </summary>
	public void Init(RecordAward award, ArenaResult result, ArenaResult bestResult) {
		this.award = award;
		this.result = result;
		this.bestResult = bestResult;
		Redraw();
	}

    protected override void init() {
        GameObject button = findWithNameDeep("button-replay");
        if (button != null) {
            messagesToClose.Add(button.GetComponent<TouchObject>().onTapMessage);
        }
        button = findWithNameDeep("button-more");
        if (button != null) {
            messagesToClose.Add(button.GetComponent<TouchObject>().onTapMessage);
        }
    }
		
	/// <summary>
	/// Passing null to SetText hides that text object, so a missing or zero money award hides both
	/// txt-ingame and txt-award.
	/// </summary>
	private void Redraw() {
        if (award != null) {
            if (award.money != null && award.money.ingame > 0) {
                SetText("txt-ingame", "~" + award.money.ingame.ToString());
            } else {
                SetText("txt-ingame", null);
                SetText("txt-award", null);
            }
            // The award cell stays visible only when item_id resolves to a weapon record and
            // item_count is positive. The icon name is the lowercased visual plus ".png".
            RecordWeapong record = WEAPONGS.GetRecordWeapong(award.item_id);
            if (record != null && award.item_count > 0) {
                SetPicture("award-icon", record.visual.ToLower() + ".png");
                SetText("txt-itemscount", award.item_count.ToString());
            } else {
                GameObject awardCell = findWithNameDeep("award-cell");
                if (awardCell != null) {
                    awardCell.SetActive(false);
                }
            }
        } else {
            SetText("txt-ingame", null);
            SetText("txt-award", null);
            GameObject awardCell = findWithNameDeep("award-cell");
            if (awardCell != null) {
                awardCell.SetActive(false);
            }
        }

        if (result != null) {
            // Only the slots above the earned count are changed. With 1 star, slots 2 and 3 get
            // the empty star and a cross; with 3 stars, neither is touched.
            if (result.stars < 3) {
                SetPicture("star-3", "star-large-empty.png");
                SetPicture("galka-3", "pic-cross.png");
            }
            if (result.stars < 2) {
                SetPicture("star-2", "star-large-empty.png");
                SetPicture("galka-2", "pic-cross.png");
            }
            // Rounds to one decimal place: 12.34 becomes 123.4, rounds to 123, then becomes 12.3.
            float time = Mathf.Round(result.time * 10) / 10;
            SetText("txt-count", result.score.ToString());
            SetText("txt-time", time.ToString());
        }
        if (bestResult != null) {
            float time = Mathf.Round(bestResult.time * 10) / 10;
            SetText("txt-best-count", bestResult.score.ToString());
            SetText("txt-best-time", time.ToString());
        } else {
            // With no best result yet, both best fields show "---".
            SetText("txt-best-count", "---");
            SetText("txt-best-time", "---");
        }
	}
}
