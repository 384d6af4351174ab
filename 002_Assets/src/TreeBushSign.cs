/*
 * On Awake, puts the friend avatar on the border's sorting layer one sorting order lower, so it
 * draws behind the border.
 */
using UnityEngine;

public class TreeBushSign : MonoBehaviour
{
    public GameObject FriendDataObject;
    public Renderer FriendAvatar;
    public Renderer BorderRenderer;

    public void Awake()
    {
        if (FriendAvatar != null)
        {
            FriendAvatar.sortingLayerID = BorderRenderer.sortingLayerID;
            FriendAvatar.sortingOrder = BorderRenderer.sortingOrder - 1;
        }
    }
}
