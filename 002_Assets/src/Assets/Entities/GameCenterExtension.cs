using Assets.Entities;
using UnityEngine;

#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

namespace Assets.Entities
{
    public class GameCenterExtension : MonoBehaviour
    {

        // Use this for initialization
        public void Init()
        {
            #if UNITY_IOS
            Social.localUser.Authenticate(success => {
                if (success) {
                    Debug.Log ("iOS GC authenticate OK");
                } else {
                    Debug.Log ("iOS GC authenticate Failed");
                }
            });
            #endif
        }

        public void SendAchievement(string achievementId, double progress)
        {
            #if UNITY_IOS
            Social.ReportProgress(achievementId, progress,null);
            #endif
        }

        public void SendScores(long score, string boardName)
        {
            #if UNITY_IOS
            Social.ReportScore(score, boardName, null);
            #endif
        }

        public void ResetAllAchievements()
        {
        }

        public void ShowLeaderboard()
        {
            #if UNITY_IOS
            Social.ShowLeaderboardUI();
            #endif
        }

        public void ShowAchievementBoard()
        {
            #if UNITY_IOS
            Social.ShowAchievementsUI();
            #endif
        }
    }
}
