/*
 * Holds one emoticon entry with an id, a code and a file path, and loads the full list from an XML
 * file under App_Data. GetList rereads and parses the file on every call, and nothing is cached.
 */
using System;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace WebHelper.UBB
{
	/// <summary>
	/// SmiliesInfo 的定义转置类.
	/// </summary>
	public class SmiliesInfo
	{
		public SmiliesInfo(int Id, string Code, string Url)
		{
			m_id = Id;
            m_code = Code;
            m_url = Url;
        }

		private int m_id;
		/// <summary>
		/// 存储自定义表情表情代码索引ID.
		/// </summary>
		/// <value>The id.</value>
		/// <returns>An integer value</returns>
		public int Id
		{
			get { return m_id; }
			set { m_id = value; }
		}
		
		private string m_code;
		/// <summary>
		/// 存储自定义表情代码.
		/// </summary>
		/// <value>The code.</value>
		/// <returns>A System.String value</returns>
		public string Code
		{
			get { return m_code; }
			set { m_code = value; }
		}

        private string m_url;
        /// <summary>
        /// 存储自定义表情文件路径.
        /// </summary>
        /// <value>The url.</value>
        /// <returns>A System.String value</returns>
        public string Url
        {
            get { return m_url; }
            set { m_url = value; }
        }


        public static SmiliesInfo[] GetList()
        {
            // The file sits in the application's physical folder, and its root element must be
            // named SmiliesInfo.
            string m_xmlFileName = HttpContext.Current.Request.PhysicalApplicationPath + "/App_Data/SmiliesInfo.xml";
            XmlDocument m_xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            m_xmlDoc.XmlResolver = null;
            m_xmlDoc.Load(m_xmlFileName);
            XmlNode m_root = m_xmlDoc.SelectSingleNode("SmiliesInfo");
            List<SmiliesInfo> list = new List<SmiliesInfo>();
            for (int i = 0; i < m_root.ChildNodes.Count; i++)
            {
                XmlAttribute m_Id = m_root.ChildNodes[i].Attributes["id"];
                XmlAttribute m_code = m_root.ChildNodes[i].Attributes["code"];
                XmlAttribute m_Url = m_root.ChildNodes[i].Attributes["url"];
                // Children lacking any of id, code or url are skipped; an id that is not an
                // integer makes int.Parse throw out of GetList.
                if(m_Id != null && m_code != null && m_Url != null)  
                    list.Add(new SmiliesInfo(int.Parse(m_Id.Value), m_code.Value, m_Url.Value));
            }
            return list.ToArray();
        }

        
	}
}
