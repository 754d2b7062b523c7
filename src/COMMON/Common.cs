/*
 * Holds game-wide session state in one lazily created shared object and builds the per-stage list
 * that other screens read. Load_StageDataList gets the DataManager on first use, clears
 * m_StageDataList and calls Load_StageData for chapter 1 and then chapter 2, stages 1 to 10 each.
 * An entry therefore sits at index (chapter − 1) × 10 + stage − 1, so chapter 2 stage 3 is index
 * 12. Each entry combines flags read from PlayerPrefs keys through DataManager with fixed
 * per-stage rules. Missing keys are written with their starting values as they are found.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


namespace COMMON
{
    public class Common
    {
        private static Common instance = null;
        /// <summary>
        /// The object is created on the first read and the same object is returned while instance
        /// stays set.
        /// </summary>
        public static Common Shared
        {
            get
            {
                if (instance == null)
                {
                    instance = new Common();
                }
                return instance;
            }
        }

        private void OnDestroy()
        {
            instance = null;
        }


        /// <summary>
        /// The chapter screen uses this as an input lock: its coroutines set it while an animation
        /// runs, and its handlers return early while it is true.
        /// </summary>
        public bool m_isPopupAni = false;
        public bool m_isPopupAni_TouchCheck = false;

        public bool m_isNoAds = false;

        public int m_SelectChapter = 0;
        public int m_SelectStage = 0;
        public bool m_IsGetSecretItem = false;

        public bool m_First_Clear = false;
        public bool m_First_Get_Bouns = false;
        public bool m_First_Get_QuizzBouns = false;

        public bool m_IsVelrovoDoor = false;

        public bool m_IsMoreGame = false;


        public List<st_StageData> m_StageDataList = new List<st_StageData>();

        private DataManager m_DataManager = null;

        public eSceneType m_prevSceneType = eSceneType.eTitle;
        public eSceneType m_CurSceneType = eSceneType.eTitle;

        /// <summary>
        /// This is the shared key buffer for Load_StageData; each key is taken with ToString before
        /// the buffer is cleared for the next key.
        /// </summary>
        private StringBuilder m_Sb = new StringBuilder();

        /// <summary>
        /// Each call reads the 20 entries afresh, as the stage select loads again.
        /// </summary>
        public void Load_StageDataList()
        {
            // The DataManager is fetched here because Load_StageData uses m_DataManager without
            // checking it, so Load_StageData is only called from this method.
            if (m_DataManager == null)
            {
                m_DataManager = DataManager.Shard;
            }

            m_StageDataList.Clear();
            
            for (int i = 1; i <= 10; i++)
            {
                Load_StageData(1, i);
            }

            for (int i = 1; i <= 10; i++)
            {
                Load_StageData(2, i);
            }

            // The first stage of each chapter (offsets as in Stage_Detail_Controller) is open from
            // the start.
            foreach (int _stage in new int[] { 1, 15, 29, 37, 48, 54, 64 })
            {
                // Only an absent or empty key is seeded True; any other stored value is left as it
                // is.
                if (m_DataManager.Load_Data("Stage_" + _stage + "_Open") == null)
                    m_DataManager.Save_Data("Stage_" + _stage + "_Open", bool.TrueString);
            }
        }
        
        private void Load_StageData(int _chapter, int _index)
        {
            st_StageData t_DataClass = new st_StageData();
           
            // This builds the unlock key for the stage; chapter 2 stage 3 gives
            // Chapter_2_UnlockStage_3.
            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Chapter_");
            m_Sb.Append(_chapter.ToString());
            m_Sb.Append("_UnlockStage_");
            m_Sb.Append(_index.ToString());

            string t_UnlockData = m_DataManager.Load_Data(m_Sb.ToString());

            // With no saved key, stage 1 of each chapter is stored and loaded as unlocked.
            if (t_UnlockData == null)
            {
                // For stages 2 to 10 with no key, nothing is saved and m_IsOpen keeps the value
                // st_StageData gives it.
                if (_index == 1)
                {
                    m_DataManager.Save_Data(m_Sb.ToString(), bool.TrueString);
                    t_DataClass.m_IsOpen = true;
                }
            }
            else
            {
                // bool.Parse accepts True or False in any letter case and throws FormatException
                // for any other stored text.
                t_DataClass.m_IsOpen = bool.Parse(t_UnlockData);
            }

            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Chapter_");
            m_Sb.Append(_chapter.ToString());
            m_Sb.Append("_StageClearAni_");
            m_Sb.Append(_index.ToString());

            string t_ClearData = m_DataManager.Load_Data(m_Sb.ToString());
            // Only the presence of the clear key counts; its stored value is not read.
            if (t_ClearData == null)
            {
                t_DataClass.m_IsClear = false;
            }
            else
            {
                t_DataClass.m_IsClear = true;
            }

            // Secret stages are fixed in code: chapter 1 stages 1, 3, 5 and 9, and chapter 2
            // stages 1, 3, 6 and 9.
            if ((_chapter == 1 && (_index == 1 || _index == 3 || _index == 5 || _index == 9))
                || (_chapter == 2 && (_index == 1 || _index == 3 || _index == 6 || _index == 9)))
            {
                t_DataClass.m_IsSecret = true;
            }
            else
            {
                t_DataClass.m_IsSecret = false;
            }


            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Chapter_");
            m_Sb.Append(_chapter.ToString());
            m_Sb.Append("_Stage_");
            m_Sb.Append(_index.ToString());
            m_Sb.Append("_GetSecretItem");


            // As with the clear flag, any stored value marks the secret item as collected.
            string t_GetSecretData = m_DataManager.Load_Data(m_Sb.ToString());
            if (t_GetSecretData == null)
            {
                t_DataClass.m_IsGetSecret = false;
            }
            else
            {
                t_DataClass.m_IsGetSecret = true;
            }


            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Chapter_");
            m_Sb.Append(_chapter.ToString());
            m_Sb.Append("_Stage_");
            m_Sb.Append(_index.ToString());
            m_Sb.Append("_IsGetBox");


            string t_GetBoxData = m_DataManager.Load_Data(m_Sb.ToString());
            if (t_GetBoxData == null)
            {
                // On first load, the box flag is seeded True for the listed stages and False for
                // the rest, and this entry takes the seeded value.
                if ((_chapter == 1 && (_index == 5 || _index == 6 || _index == 9 || _index == 10))
                || (_chapter == 2 && (_index == 7 || _index == 8 || _index == 9 || _index == 10)))
                {
                    m_DataManager.Save_Data(m_Sb.ToString(), bool.TrueString);
                    t_DataClass.m_IsBox = true;
                }
                else
                {
                    m_DataManager.Save_Data(m_Sb.ToString(), bool.FalseString);
                }                
            }
            else
            {
                // A stored box value is parsed, so a saved False reads as false, unlike the
                // presence-only flags above.
                t_DataClass.m_IsBox = bool.Parse(t_GetBoxData);
            }


            // Stages 1 to 5 of both chapters get m_Stamina 10, and stages 6 to 10 get 15.
            if ((_chapter == 1 && (_index == 1 || _index == 2 || _index == 3 || _index == 4 || _index == 5))
             || (_chapter == 2 && (_index == 1 || _index == 2 || _index == 3 || _index == 4 || _index == 5)))
            {
                t_DataClass.m_Stamina = 10;
            }
            else
            {
                t_DataClass.m_Stamina = 15;
            }

            m_StageDataList.Add(t_DataClass);


            // These two checks run on each of the 20 calls, but a key is written only when it is
            // found missing, which starts both chapters at index 1.
            if(m_DataManager.Load_Data("Chapter_1_LastPlayIndex") == null)
            {
                m_DataManager.Save_Data("Chapter_1_LastPlayIndex", "1");
            }
            if (m_DataManager.Load_Data("Chapter_2_LastPlayIndex") == null)
            {
                m_DataManager.Save_Data("Chapter_2_LastPlayIndex", "1");
            }
        }
    }
}
