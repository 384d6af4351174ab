using UnityEngine;

/// <summary>
/// Singular quest character head view.
/// </summary>
public class MainPanelQuestIconView : MonoBehaviour
{
    public UISprite Head;
    public GameObject Exclamation;
    public UIButton QuestButton;
}
