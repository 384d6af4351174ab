using Assets.Arch.Events;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Куст плантации: крона с урожаем (нажимается), листья без урожая и аниматор ветвей
    /// </summary>
    public class PlantationTreeParts : MonoBehaviour
    {
        public InputListener Crone;
        public GameObject Leafs;
        public Animator BranchAnimator;

        public void SetCronesOrLeafsVisible(bool isCroneVisible, bool isLeafVisible)
        {
            if (Crone != null)
            {
                Crone.gameObject.SetActive(isCroneVisible);
            }

            if (Leafs != null)
            {
                Leafs.SetActive(isLeafVisible);
            }
        }
    }
}
