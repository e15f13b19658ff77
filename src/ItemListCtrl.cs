/*
 * Builds and refreshes a horizontal row of ItemBuyButton tiles under plane. With a copyobj
 * template, CreatList destroys the old tiles, resizes plane and clones one tile per data item.
 * Without a template, Init collects the existing children of plane, and CreatList only feeds data
 * to them. FreshSelect then highlights the tile whose key matches and is unlocked.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;

public class ItemListCtrl : MonoBehaviour
{
		public RectTransform plane;
		public GameObject copyobj;
		public List<GameObject> list = new List<GameObject>();
		public List<ItemBuyButton> itemList = new List<ItemBuyButton>();

	// Use this for initialization
		void Start ()
	{
		
		}
		
		public void Init()
		{
				
			
		// The template is hidden so that only its clones appear in the row.
		if(copyobj != null){
			//第一次使用
			copyobj.SetActive(false);
		}else{
			
			// Without a template, the existing children of plane become the tiles, in child order.
			list.Clear();
			for(int i =0 ; i < plane.childCount;i++)
			{
				list.Add(plane.GetChild(i).gameObject);
				itemList.Add(list[i].GetComponent<ItemBuyButton>());
			}
		}

	}

		public void CreatList(List<GDEItemData> datas)
	{

		// Template mode rebuilds from scratch and widens plane by 115 per item, e.g. 5 items give
		// a width of 575.
		if(copyobj != null){

				for(int i =0; i < list.Count;i++ ){
				GameObject.Destroy(list[i]);
			}
			list = new List<GameObject>();
			itemList.Clear();
				
			plane.sizeDelta = new Vector2(datas.Count * 115,100);
		}
		for(int i = 0; i < datas.Count;i++)
		{

			// Clones are placed at x = 50 + i * 115, e.g. the third item (i = 2) sits at 280.
			if(list.Count <= i)
			{
				Debug.Log(this.gameObject.name + " : CreatList : ");
				GameObject Obj = GameObject.Instantiate(copyobj);
			
				Obj.transform.SetParent(plane);
				Obj.transform.localScale = Vector3.one;
				Obj.SetActive(true);
				Obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(50 + i * 115, 0);
				list.Add(Obj);
				itemList.Add(Obj.GetComponent<ItemBuyButton>());
			}

			list[i].GetComponent<ItemBuyButton>().LoadData(datas[i]);
		}

	}

	public void FreshSelect(string keyName)
	{
		for(int i =0 ;i < itemList.Count;i++)
		{


			// Only a tile whose key matches and is unlocked gets the selected frame. All others
			// are deselected, including a locked tile with the matching key.
			if(itemList[i].data.Key == keyName && itemList[i].data.isunlcok)
			{
				itemList[i].ToggleSelectFlag(true);
			}else{
				itemList[i].ToggleSelectFlag(false);
			}
		}
	}
}
