/*
 * Loads a fixed set of shared UI prefabs from Resources in its constructor and exposes them as
 * public fields: the dialog title, community icon, toolbar requirement and reward rows, and four
 * dialog background variants.
 */
using UnityEngine;

namespace Assets.Entities
{

   public class UniPrefabData
   {
      public GameObject DialogTitle;
      public GameObject CommunityIcon;
      public GameObject BasicToolbarRequirement;
      public GameObject BasicToolbarReward;

      public GameObject DialogBackground_Black;
      public GameObject DialogBackground_White;
      public GameObject DialogBackground_Transparent;
      public GameObject DialogBackground_Blue;

      /// <summary>
      /// Resources.Load returns null when no asset exists at the given path, so a missing prefab
      /// shows up as a null field rather than an exception.
      /// </summary>
      public UniPrefabData()
      {
         DialogTitle = Resources.Load<GameObject>("DialogTitle");
         CommunityIcon = Resources.Load<GameObject>("CommunityIconView");
         BasicToolbarRequirement = Resources.Load<GameObject>("BasicToolbarRequirement");
         BasicToolbarReward = Resources.Load<GameObject>("BasicToolbarReward");
         DialogBackground_Black = Resources.Load<GameObject>("BackgroundForDialogGeneralBlack");
         DialogBackground_White = Resources.Load<GameObject>("BackgroundForDialogGeneralWhite");
         DialogBackground_Transparent = Resources.Load<GameObject>("BackgroundForDialogGeneralTransparent");
         DialogBackground_Blue = Resources.Load<GameObject>("BackgroundForDialogGeneralBlue");

      }
   }
}
