/*
 * Steps through a list of death-floor objects. Each OpenDoor call hides the current object and
 * shows the next one, and the fourth call shows game over instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class S46_DieFloor : MonoBehaviour
{
    [SerializeField]
    List<GameObject> m_DieFloorList = new List<GameObject>();

    private int m_Count = 0;

    public void OpenDoor()
    {
        m_DieFloorList[m_Count].SetActive(false);
        m_Count++;

        if(m_Count == 4)
        {
            InGame_GameOver.GetInstance().Show_GameOver();
        }
        else
        {
            m_DieFloorList[m_Count].SetActive(true);
        }
        
    }
}
