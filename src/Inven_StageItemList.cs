/*
 * Holds two inspector-assigned sprite lists, one for items and one for observed items.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inven_StageItemList : MonoBehaviour
{
    public List<Sprite> m_ItemSpriteList = new List<Sprite>();
    public List<Sprite> m_ObservItemSpriteList = new List<Sprite>();

	// Use this for initialization
	void Start ()
    {
		
	}
}
