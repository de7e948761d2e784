// Stand-in for SyrolorGame.JSON: a small JSON object reader on LitJson.
using System;
using LitJson;

namespace SyrolorGame.JSON
{
    public class JSONObject
    {
        JsonData m_data;

        public static JSONObject Parse(string json)
        {
            JSONObject obj = new JSONObject();
            try { obj.m_data = JsonMapper.ToObject(json); }
            catch (Exception) { obj.m_data = null; }
            return obj;
        }

        bool Has(string key)
        {
            return m_data != null && m_data.IsObject && m_data.Keys.Contains(key) && m_data[key] != null;
        }

        /// <summary>
        /// NaN when the key is absent or not a number.
        /// </summary>
        public double GetNumber(string key)
        {
            if (!Has(key))
                return double.NaN;
            JsonData v = m_data[key];
            if (v.IsInt) return (int)v;
            if (v.IsLong) return (long)v;
            if (v.IsDouble) return (double)v;
            return double.NaN;
        }

        public string GetString(string key)
        {
            return Has(key) ? m_data[key].ToString() : string.Empty;
        }
    }
}
