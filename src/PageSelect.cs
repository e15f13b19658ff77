using UnityEngine;

public class PageSelect : MonoBehaviour
{
    public int maxPage;
    public int nowPage;
}
