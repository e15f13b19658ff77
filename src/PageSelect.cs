using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// The level select: the data's levels, a page of levelTexts.Length at a time. A level's slot shows its number and,
/// while locked, its lock; an unlocked one starts its scene through Loading.
/// </summary>
public class PageSelect : MonoBehaviour
{
    public int maxPage;
    public int nowPage;
    public Text[] levelTexts;
    public GameObject[] levelLocks;

    void Start()
    {
        int count = Main.Sington().GetKeysBySchema("LevelData").Count;
        maxPage = (count + levelTexts.Length - 1) / levelTexts.Length;
        FreashPage();
    }

    public void OnNextPage()
    {
        if (nowPage < maxPage - 1)
        {
            nowPage++;
            FreashPage();
        }
    }

    public void OnPrePage()
    {
        if (nowPage > 0)
        {
            nowPage--;
            FreashPage();
        }
    }

    // The level in a slot of this page, from 1 (the data's "level1", "level2", ...).
    int LevelOf(int slot)
    {
        return nowPage * levelTexts.Length + slot + 1;
    }

    void FreashPage()
    {
        for (int i = 0; i < levelTexts.Length; i++)
        {
            GDELevelDataData data = Main.Sington().GetNowLevelData(LevelOf(i));
            levelTexts[i].gameObject.SetActive(data != null);
            if (data != null)
            {
                levelTexts[i].text = LevelOf(i).ToString();
                levelLocks[i].SetActive(!data.isunlcok);
            }
        }
    }

    public void OnSelectLevel(int slot)
    {
        GDELevelDataData data = Main.Sington().GetNowLevelData(LevelOf(slot));
        if (data == null || !data.isunlcok)
        {
            return;
        }
        Main.Sington().GetUserData().nowlevel = LevelOf(slot);
        Main.Sington().GetUserData().nowScene = data.belongscene;
        Loading.LoadScene(data.belongscene);
    }
}
