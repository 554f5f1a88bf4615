using System.Collections.Generic;

namespace GameEvent
{
    /// <summary>
    /// The player's quests, as the server sends them: the quests taken and the quests offered.
    /// </summary>
    public class QuestManager : UnitySingleton<QuestManager>
    {
        public List<QuestInfo> NowQuestList = new List<QuestInfo>();

        public List<QuestCanGetInfo> QuestCanGetList = new List<QuestCanGetInfo>();

        /// <summary>
        /// Brings QuestCanGetList up to date: an offered quest that has been taken since is no
        /// longer one to get.
        /// </summary>
        public void GetCanGetList()
        {
            for (int i = QuestCanGetList.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < NowQuestList.Count; j++)
                {
                    if (NowQuestList[j].m_nQuestID == QuestCanGetList[i].nQuestID)
                    {
                        QuestCanGetList.RemoveAt(i);
                        break;
                    }
                }
            }
        }
    }
}
