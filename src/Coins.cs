/*
 * Shows the player's money in a UI text, refreshed every half second, and disables the add button
 * with an alternate background when the current scene matches the configured name; OnShop loads
 * the shop scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {
    public Text text;
    public Button addButton;
    public Image bg;
    public Sprite normalSprite;
    public Sprite disableAddButtonSprite;
    public string disableAddButtonSceneName = "Shop";

    void Start() {
        if (addButton != null && Application.loadedLevelName == disableAddButtonSceneName) {
            addButton.enabled = false;
            bg.sprite = disableAddButtonSprite;
        }
        else {
            if (addButton != null) {
                addButton.enabled = true;
            }
            bg.sprite = normalSprite;
        }
        // Unity looks this method up by its string name, so renaming FreashCoins without updating
        // the string stops the refresh.
        InvokeRepeating("FreashCoins", 0.01f, 0.5f);    
    }
    void FreashCoins() {
        text.text = string.Empty + Main.Sington().GetUserData().money;
    }
    public void OnShop() {
        ChangeScene.StartChange("Shop", 2f);
    }
}
