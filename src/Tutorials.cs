/*
 * Steps through the tutorial panel's children, showing one more child and hiding the previous one
 * on each tutorialOk call. Once progress passes the last child, the panel closes and the quest ID
 * is loaded from the "Quest" preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorials : MonoBehaviour
{
    public Image tutorialPanel;
    [HideInInspector]
    public int progress;

    public void tutorialOk()
    {
        PlayerPrefs.SetInt("Tutorial", 0);
        // With three children, calls one to three show children 0, 1 and 2, and the fourth call
        // closes the panel.
        if (progress > tutorialPanel.transform.childCount - 1)
        {
            GetComponent<QuestManager>().setQuestID(PlayerPrefs.GetInt("Quest"));
            tutorialPanel.gameObject.SetActive(false);
        }
        else
        {
            tutorialPanel.gameObject.SetActive(true);
            tutorialPanel.transform.GetChild(progress).gameObject.SetActive(true);
            if (progress > 0)
                tutorialPanel.transform.GetChild(progress - 1).gameObject.SetActive(false);
            progress++;
        }
    }
}
