using UnityEngine;

/// <summary>
/// Holds the quest being played and the scene objects that the quests use.
/// </summary>
public class QuestManager : MonoBehaviour
{
    public int questId;
    public bool lastQuest;
    public bool carMission;
    public GameObject zone3enemies;
    public GameObject zone6enemies;
    public GameObject minimap;
    public GameObject TargetPoint;
    public GameObject successTargetPoint;
    public GameObject runfa;
    public GameObject RCCCanvas;

    public int getQuestID()
    {
        return questId;
    }

    /// <summary>
    /// Makes id the current quest and saves it under "Quest", where Tutorials reads back the saved quest.
    /// </summary>
    public void setQuestID(int id)
    {
        questId = id;
        PlayerPrefs.SetInt("Quest", id);
    }
}
