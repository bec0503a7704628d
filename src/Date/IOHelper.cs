using UnityEngine;
using Newtonsoft.Json;
using System;
namespace Date
{
    /// <summary>
    /// 文件辅助类 
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// 判断一个文件是否存在
        /// </summary>
        /// <param name="fileName">文件名称</param>
        public static bool IsFileExists(string fileName)
        {
            return System.IO.File.Exists(fileName);
        }
        /// <summary>
        /// 创建一个文件
        /// </summary>
        public static void CreateFile(string fileName, string content)
        {
            // CreateText overwrites an existing file and writes UTF-8.
            System.IO.StreamWriter sw = System.IO.File.CreateText(fileName);
            sw.Write(content);
            sw.Close();
        }
        /// <summary>
        /// 创建一个目录
        /// </summary>
        public static void CreateDirectory(string fileName)
        {
            if (IsFileExists(fileName))
            {
                return;
            }
            System.IO.Directory.CreateDirectory(fileName);
        }

        /// <summary>
        /// 序列化对象并利用pString返回数据
        /// </summary>
        private static string SerializeObject(object pObject)
        {
            return JsonConvert.SerializeObject(pObject);
        }

        /// <summary>
        ///  将对象序列化为JSON并保存到PlayerPrefs
        /// </summary>
        public static void SetData(object pObject)
        {
            // This uses Unity's JsonUtility, which serializes only public or [SerializeField]
            // fields, and stores the result under the PlayerPrefs key "GameData". GetData reads
            // files through Newtonsoft instead, so the two paths do not share storage.
            string json = JsonUtility.ToJson(pObject);
            PlayerPrefs.SetString("GameData", json);
        }

        /// <summary>
        /// 从JSON文件中读出一个对象
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="pType">对象类型</param>
        public static object GetData(string fileName, Type pType)
        {
            // Throws if the file does not exist. Callers can check IsFileExists first.
            System.IO.StreamReader sr = System.IO.File.OpenText(fileName);
            string Data = sr.ReadToEnd();
            sr.Close();
            return DeserializeObject(Data, pType);
        }

        /// <summary>
        /// 反序列化对象,将pString数据转化为Object
        /// </summary>
        private static object DeserializeObject(string pString, Type pType)
        {
            // Returns null for an empty or "null" JSON string. Malformed JSON throws.
            return JsonConvert.DeserializeObject(pString, pType);
        }
    }
}
