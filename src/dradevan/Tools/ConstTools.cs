/*
 * Collects static helpers for random numbers, XML parsing, PlayerPrefs checks, prefab loading and
 * label colouring. NewPrefab and LoadNewPrefab build Prefabs/type/name paths through
 * GetPrefabPath. NewPrefab spawns through a named PoolManager pool. LoadNewPrefab and
 * LevelUp_TanMuEffect instantiate fresh copies under a parent, at local origin and unit scale.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using PathologicalGames;
using System;
using System.Text;

namespace dradevan.Tools
{
    public class ConstTools
    {
        const string strLine = "/";

        public static int RandomInRange(int min,int max)
        {
            // Unity's integer Range excludes its upper bound, so adding 1 makes max inclusive: (1,
            // 3) yields 1, 2 or 3.
            return UnityEngine.Random.Range(min,max+1);
        }


        public static XmlDocument GetXmlDocument(string xml)
        {
            XmlDocument tempXml = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            tempXml.XmlResolver = null;
            try
            {
                using (TextReader sr = new StringReader(xml))
                {
                    tempXml.Load(sr);
                    sr.Close();
                }
            }
            catch
            {
                // On any parse failure, this retries with the first character skipped, so text
                // with one stray leading character still loads. A second failure propagates to the
                // caller.
                using (TextReader sr = new StringReader(xml))
                {
                    sr.Read();
                    tempXml.Load(sr);
                    sr.Close();
                }
            }
            return tempXml;
        }

        //是否购买过情侣礼包
        public static bool IsBuyHero()
        {
            string strA = Enum_PlayerPrefsKey.KeyHasBuyHero.ToString();
            if (PlayerPrefs.HasKey(strA))
            {
                int num = PlayerPrefs.GetInt(strA);
                // Only a stored value of exactly 1 counts. A missing key or any other value gives
                // false.
                if (num == 1)
                {
                    return true;
                }
                
            }
            return false;
        }




        /// <summary>
        /// 直接放到对象池中
        /// </summary>
        public static Transform NewPrefab(string name,Enum_PrefabType typePath,string nameParent)
        {
            string strPath = GetPrefabPath(name,typePath);
            GameObject prefab = Resources.Load(strPath) as GameObject;
            Transform transNew = null;
            if (prefab)
            {
                // A missing prefab returns null without touching the pool.
                transNew = PoolManager.Pools[nameParent].Spawn(prefab.transform);
                transNew.name = name;
                transNew.localPosition = new Vector3(0, 0, 0);
            }
            return transNew;
        }

        public static string GetPrefabPath(string name,Enum_PrefabType type)
        {
            StringBuilder sb = new StringBuilder();
         
            sb.Append("Prefabs");
            sb.Append(strLine);
            sb.Append(type.ToString());
            sb.Append(strLine);
            sb.Append(name);
            // For example, name A with a type that prints as B gives Prefabs/B/A.
            return sb.ToString();
        }


        //检测当前日期是否大于保存的日期
        public static bool isTodayBigger(string strSavedDay)
        {
            // strSavedDay is a PlayerPrefs key, not a date. A missing or empty entry counts as a
            // new day.
            string strOld = PlayerPrefs.GetString(strSavedDay);

            DateTime DT_Now = DateTime.Now.Date;
            if (string.IsNullOrEmpty(strOld))
            {
                return true;
            }

            DateTime DT_Old ;
            // An unparsable entry leaves DT_Old at DateTime.MinValue, so the result is true. A
            // saved date equal to today gives false, and yesterday gives true.
            DateTime.TryParse(strOld, out DT_Old);
            if (DateTime.Compare(DT_Now, DT_Old) > 0)
            {
                return true;
            }
            return false;
        }
        
        //用于提示player当前已获得的礼物的特效
        public static void LevelUp_TanMuEffect(Transform transParent)
        {
            string tempName = "UI_shengji2";
            GameObject tempObj = Resources.Load("Prefabs/Effect/" + tempName) as GameObject;
            GameObject tempC = (UnityEngine.Object.Instantiate(tempObj, new Vector3(0, 0, 0), Quaternion.identity)  as GameObject);
            tempC.transform.parent = transParent;
            tempC.name = tempName;
            tempC.transform.localPosition = Vector3.zero;
            tempC.transform.localScale = Vector3.one;
        }

        public static Transform LoadNewPrefab(string name, Enum_PrefabType typePath,Transform transParent)
        {
            // This one name is redirected to a different prefab before loading.
            if (name.Equals("DaoJuUiRoot_LiBao"))
            {
                name = "DaoJuUiRoot_LiBao_22";
            }
            string strPath = GetPrefabPath(name,typePath);
            GameObject prefab = Resources.Load(strPath) as GameObject;
            GameObject tempC = (UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject);
            tempC.transform.parent = transParent;
            tempC.transform.name = name;
            tempC.transform.localPosition = Vector3.zero;
            tempC.transform.localScale = Vector3.one;
            return tempC.transform;
        }

        public static string SetLabelFlash(int num,string color1,string color2)
        {
            string _strOut = string.Empty;
            // The colour switches every four values: num 0 to 3 uses color1, 4 to 7 uses color2,
            // and 8 to 11 uses color1 again. [-] closes the NGUI colour tag.
            if (num % 8 < 4)
            {
                _strOut = color1 + num + "[-]";
            }
            else
            {
                _strOut = color2 + num + "[-]";
            }
            return _strOut;
        
        }
    }
}
