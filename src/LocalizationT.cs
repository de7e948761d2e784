/*
 * Loads per-language text tables from JSON TextAssets under Resources and serves lookups for the
 * selected language. The first read of Instance creates the singleton, maps the device's system
 * language to Chinese or English and calls Init. Init clears all tables, loads every language's
 * file through LoadConfig, then selects one with ModifyLanguageConfig. Each table maps a row's Key
 * to a TextInfo filled by reflection from the file's header columns. Get and GetText read only the
 * selected table, so switching language at runtime swaps a reference with no reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Reflection;
public class LocalizationT
{
    public enum GameLanguages : int
    {
        GameLanguages_zhCN = 0,
        GameLanguages_eng = 1,
        /// <summary>
        /// The last member is a count, not a language: it sizes both name arrays and bounds the
        /// loading loops, so a new language goes before it, with matching entries added to both
        /// arrays.
        /// </summary>
        GameLanguages_number = 2
    }
    private static LocalizationT m_instance;
    /// <summary>
    /// Indexed by GameLanguages value; each name is the file stem under Configs/Language, so index
    /// 1 loads Configs/Language/eng.
    /// </summary>
    public string[] LanguageConfigsName = new string[(int)GameLanguages.GameLanguages_number] { "zhCN", "eng" };
    /// <summary>
    /// Short code per language in the same order, returned by GetLanguageType.
    /// </summary>
    public string[] LanguageType = new string[(int)GameLanguages.GameLanguages_number] { "CN", "EN" };

    public LocalizationT()
    {

    }
    public static LocalizationT Instance
    {
        get
        {
            // m_instance is assigned before SetLanguage runs because SetLanguage calls Init on
            // m_instance; swapping these two lines would dereference null.
            if (m_instance == null)
            {
                m_instance = new LocalizationT();
                SetLanguage();
            }
            return m_instance;
        }
    }

    private static void SetLanguage()
    {
        SystemLanguage lan = Application.systemLanguage;

        GameLanguages initLanguage = GameLanguages.GameLanguages_zhCN;
        // Only the three Chinese variants choose zhCN; any other system language, for example
        // French or Japanese, falls to English.
        switch (lan)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                initLanguage = GameLanguages.GameLanguages_zhCN;
                break;
            default:
                initLanguage = GameLanguages.GameLanguages_eng;
                break;
        }
        m_instance.Init(initLanguage, true);
    }
    private GameLanguages m_cur_language;
    public GameLanguages CurrentLanguage
    {
        get { return m_cur_language; }
    }
    public string GetLanguageType()
    {
        // Indexes by the enum value, so GameLanguages_eng (1) returns "EN".
        return LanguageType[(int)m_cur_language];
    }
    private void ReadBaseLanguageConfigs()
    {
        for (int i = 0; i < (int)GameLanguages.GameLanguages_number; i++)
        {
            if (LanguageConfigsName.Length > i)
            {
                string name = LanguageConfigsName[i];
                TextAsset text_asset = Resources.Load<TextAsset>("Configs/Language/" + name + "_small");
                LoadConfig(text_asset, (GameLanguages)i);
            }
            else
            {
                Debug.LogError("无法找到语言：" + ((GameLanguages)i) + "对应的配置表名");
            }
        }
    }
    private void ReadLanguageConfigs()
    {
        for (int i = 0; i < (int)GameLanguages.GameLanguages_number; i++)
        {
            if (LanguageConfigsName.Length > i)
            {
                string name = LanguageConfigsName[i];
                Debug.Log("11111111111 " + name);
                // Loads the full table for every language, not only the selected one, so later
                // ModifyLanguageConfig calls need no file access. Each asset must exist, since
                // LoadConfig reads textAsset.text directly.
                TextAsset text_asset = Resources.Load<TextAsset>("Configs/Language/" + name);
                LoadConfig(text_asset, (GameLanguages)i);
            }
            else
            {
                Debug.LogError("无法找到语言：" + ((GameLanguages)i) + "对应的配置表名");
            }
        }
    }
    /// <summary>
    /// Expects JSON shaped {"header":[column names],"data":[[row values],...]}. Rows merge into the
    /// language's existing table, or a new table is created. For each row, every instance field of
    /// TextInfo is looked up by exact name in the header and set to that column's string; header
    /// ["Key","Text"] with row ["ok","Confirm"] gives Key "ok" and Text "Confirm". A field with no
    /// header column gets an empty string plus an error log, and a row too short to reach the
    /// column also gives an empty string.
    /// </summary>
    private void LoadConfig(TextAsset textAsset, GameLanguages language)
    {
        Dictionary<string, TextInfo> current_language_textinfo = null;
        if (m_all_language_text.ContainsKey(language))
        {
            current_language_textinfo = m_all_language_text[language];
        }
        else
        {
            current_language_textinfo = new Dictionary<string, TextInfo>();
            m_all_language_text.Add(language, current_language_textinfo);
        }

        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        JsonData header = jsonData["header"];
        Dictionary<string, int> key_index = new Dictionary<string, int>();
        for (int i = 0; i < header.Count; i++)
        {
            // Dictionary.Add throws on a repeated header name, so column names must be unique.
            key_index.Add((string)header[i], i);
        }

        JsonData data_array = jsonData["data"];
        for (int i = 0; i < data_array.Count; i++)
        {
            TextInfo new_text_info = new TextInfo();
            JsonData data = data_array[i];
            List<string> data_list = new List<string>();
            for (int j = 0; j < data.Count; j++)
            {
                data_list.Add((string)data[j]);
            }
            Type type = new_text_info.GetType();
            // Both public and private instance fields are returned, and SetValue assigns a string
            // to each, so every instance field of TextInfo has to hold a string.
            FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            foreach (FieldInfo field in fields)
            {
                string filed_name = field.Name;
                string field_value = string.Empty;
                if (key_index.ContainsKey(filed_name))
                {
                    int index = key_index[filed_name];
                    if (data_list.Count > index)
                    {
                        field_value = data_list[index];
                    }
                }
                else
                {
                    Debug.LogError("Get error, key:" + filed_name);
                }

                field.SetValue(new_text_info, field_value);
            }
            // A duplicate Key is logged and its row skipped; the first row keeps the key.
            if (current_language_textinfo.ContainsKey(new_text_info.Key))
            {
                Debug.LogError(new_text_info.Key);
                continue;
            }
            current_language_textinfo.Add(new_text_info.Key, new_text_info);
        }
    }
    /// <summary>
    /// Switches lookups to an already-loaded table. m_cur_language is updated even for an unloaded
    /// language; the table is then null, so Get falls back to the key and GetText to an empty
    /// string until Init reloads.
    /// </summary>
    public void ModifyLanguageConfig(GameLanguages target_language)
    {
        m_cur_language = target_language;
        if (m_all_language_text.ContainsKey(target_language))
        {
            m_cur_language_text = m_all_language_text[target_language];
        }
        else
        {
            m_cur_language_text = null;
        }
    }


    /// <summary>
    /// Filled only by LoadConfig and emptied by ResetLanguages; m_cur_language_text points at one
    /// of its values or is null.
    /// </summary>
    private Dictionary<GameLanguages, Dictionary<string, TextInfo>> m_all_language_text = new Dictionary<GameLanguages, Dictionary<string, TextInfo>>();
    private Dictionary<string, TextInfo> m_cur_language_text;

    /**
     * 如果没有找到对应的key，则返回一个只有key域有值，其他域为默认值的文本描述
     */
    public TextInfo Get(string key)
    {
        // Unlike GetText, a missing key or an unselected table still yields text: Key and Text
        // both equal the key, so Get("title") returns Text "title". A new object is built on every
        // call, so callers such as LocalizationText can overwrite its fields without replacing the
        // stored entry.
        TextInfo ret = new TextInfo();
        ret.Text = ret.Key = key;
        if (m_cur_language_text != null && m_cur_language_text.ContainsKey(key))
        {
            ret.CopyFrom(m_cur_language_text[key]);
        }
        return ret;
    }
    public string GetText(string key)
    {
        // Returns an empty string, not the key, when the key or the selected table is missing.
        string text = string.Empty;
        if (m_cur_language_text != null && m_cur_language_text.ContainsKey(key))
        {
            text = m_cur_language_text[key].Text;
        }

        return text;
    }
    private void ResetLanguages()
    {
        m_cur_language_text = null;
        m_all_language_text.Clear();
    }
    public void Init(GameLanguages language, bool load_base = false)
    {
        // Order matters: the tables must be emptied first because LoadConfig merges into an
        // existing table and would otherwise log every key as a duplicate; selection comes last so
        // it picks up the fresh tables.
        ResetLanguages();
        ReadLanguageConfigs();
        ModifyLanguageConfig(language);
    }
}
