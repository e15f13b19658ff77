/*
 * Holds a goods total and an array of goods objects, with no behaviour.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour
{
    public int totleGoods;
    public GameObject[] goods;
}
