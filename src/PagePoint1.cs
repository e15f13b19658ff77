/*
 * Draws one page-indicator dot per page of selector. Start clears the list and calls Creat 0.1 s
 * later, which replaces any old dots with maxPage new images laid out by FreashPosition. Every
 * frame, Update gives the dot at selector.nowPage the choosePoint sprite and every other dot
 * noChoosePoint. It also re-lays the positions when freashPositionInRuntime is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour {

	public Sprite choosePoint;
	public Sprite noChoosePoint;
	public float yDistance;
	public float xDistance = 10;
	public Vector2 positionOffset;

	public PageSelect selector ;

	public List<Image> points = new List<Image>();

	public bool freashPositionInRuntime;
	// Use this for initialization
	void Start () {

		points.Clear();

		Invoke ("Creat",0.1F);

	}

	public void Creat()
	{


			for(int i =0 ;i < points.Count;i++)
			{

				if(points[i] != null)
					GameObject.Destroy(points[i].gameObject);
			}
			points.Clear();

			for(int i =0 ;i < selector.maxPage;i++)
			{
				GameObject newObj = new GameObject();
				Image point = newObj.AddComponent<Image>();



				point.rectTransform.sizeDelta = Vector2.zero;
				newObj.name = "point"+i;

				newObj.transform.SetParent(this.transform);
				newObj.transform.localScale = Vector3.one;

				points.Add(newObj.GetComponent<Image>());

			}


		FreashPosition();
	}

	void FreashPosition()
	{
		for(int i =0; i < points.Count; i ++)
		{

				// Dot i sits at (i * xDistance, i * yDistance) + positionOffset, e.g. with
				// xDistance 10 and yDistance 0 the fourth dot is 30 right of the offset.
				points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i*xDistance,i*yDistance) + positionOffset;

		}

	}

	void FreashPoint()
	{
		// Nothing is drawn until Creat has built the dots, and nowPage must be below the dot
		// count.
		if(points.Count != 0)
		{
			for(int i =0 ;i < points.Count;i++)
			{
			points[i].sprite =noChoosePoint;
					points[i].SetNativeSize();
			}
			points[selector.nowPage].sprite =choosePoint;
				points[selector.nowPage].SetNativeSize();
		}
	}

	// Update is called once per frame
	void Update ()
	{
			
			if(freashPositionInRuntime)
				FreashPosition();
		FreashPoint ();
	}
}
