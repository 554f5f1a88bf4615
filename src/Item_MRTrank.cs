/*
 * Fills one row of a season's world top 100 from a KFZCWORLDTOP100. SetData looks up the four
 * labels through Init, writes rank, name, server and score into them and shows the row; Hide only
 * deactivates it.
 */
using UnityEngine;

namespace Snake.Unity.Service
{
    /// <summary>
    /// One row of a season's world top 100: rank, name, server and score.
    /// </summary>
    public class Item_MRTrank : MonoBehaviour
    {
        private UILabel labRank;
        private UILabel labName;
        private UILabel labServer;
        private UILabel labScore;

        private bool bInit = false;

        /// <summary>
        /// Init does its child lookups only once per component, so a row reused for another entry
        /// keeps the labels it found the first time.
        /// </summary>
        private void Init()
        {
            if (bInit)
                return;
            bInit = true;
            labRank = transform.FindChild("Label_Rank").GetComponent<UILabel>();
            labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
            labServer = transform.FindChild("Label_Server").GetComponent<UILabel>();
            labScore = transform.FindChild("Label_Score").GetComponent<UILabel>();
        }

        /// <summary>
        /// SetData shows the row again even after Hide.
        /// </summary>
        public void SetData(KFZCWORLDTOP100 t)
        {
            Init();
            labRank.text = t.rank.ToString();
            labName.text = t.rolename;
            labServer.text = t.servername;
            labScore.text = t.score.ToString();
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
