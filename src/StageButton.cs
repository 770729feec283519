/*
 * Sets up one stage-select button from its index, lock state, stars and high score, and opens
 * stage confirmation on press. An unlocked button gets its filled stars; a locked one is greyed
 * and hides its stars. A marker appears when a topping or drink unlocks at this stage.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StageButton : MonoBehaviour
{
    public TextMeshProUGUI _tStage;
    public Image _buttonImage;
    public GameObject _newFeature;
    public Image _newFeatureImage;
    public Image[] _stars;
    public GameObject _starRoot;
    public int _id;
    public double _highscore;

    // Use this for initialization
    void Start()
    {
    }

    public void SetUp(int id, bool unlocked, int starCount, double highscore)
    {
        _id = id;
        // The id starts at 0 but the label starts at 1, so id 0 shows "1".
        _tStage.text = (_id + 1).ToString();
        _highscore = highscore;
        if (unlocked)
        {
            _starRoot.SetActive(true);
            _buttonImage.GetComponent<Button>().interactable = true;
            _buttonImage.sprite = ItemManager.Instance._stageButtonSprites[1];
            // All three stars are first set to the empty sprite, and the loop below fills the
            // first starCount; for example, a starCount of 2 gives two filled stars and one empty.
            for (int i = 0; i < 3; i++)
            {
                _stars[i].sprite = ItemManager.Instance._starSprites[0];
                _stars[i].enabled = true;
            }
            for (int i = 0; i < starCount; i++)
            {
                _stars[i].sprite = ItemManager.Instance._starSprites[1];
                _stars[i].enabled = true;
            }
        }
        else
        {
            _starRoot.SetActive(false);
            _buttonImage.GetComponent<Button>().interactable = false;
            _buttonImage.sprite = ItemManager.Instance._stageButtonSprites[0];
            for (int i = 0; i < 3; i++)
            {
                _stars[i].enabled = false;
            }
        }

        // Topping markers are checked only on the third button and later.
        if (_id > 1)
        {
            for (int i = 0; i < StageManager.Instance._toppingUnlock.Length; i++)
            {
                // Unlock entries are stage numbers starting at 1; an entry of 4 marks the button
                // with id 3, whose label is "4".
                if (StageManager.Instance._toppingUnlock[i] - 1 == _id)
                {
                    _newFeature.SetActive(true);
                    _newFeatureImage.sprite = ItemManager.Instance._foodSprites[i + 6];
                }
            }
        }

        // Drinks are checked after toppings, so when both unlock at one stage, the drink sprite is
        // the one shown.
        for (int i = 0; i < StageManager.Instance._drinkUnlock.Length; i++)
        {
            if (StageManager.Instance._drinkUnlock[i] - 1 == _id)
            {
                _newFeature.SetActive(true);
                _newFeatureImage.sprite = ItemManager.Instance._drinkSprites[i];
            }
        }
    }

    public void OnStageButtonPressed()
    {
        // Stores the stage number starting at 1, matching the button label.
        StageManager.Instance._curStage = _id + 1;
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
        AudioManager.Play("sfxButtonOK");
    }
}
