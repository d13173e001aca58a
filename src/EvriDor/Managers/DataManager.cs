using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using EvriDor.Game;

namespace EvriDor.Managers
{
    /// <summary>
    /// Holds the game data tables from Resources/Data and what the current level uses.
    /// </summary>
    public class DataManager : WSingleton<DataManager>
    {
        private readonly Dictionary<GameDataType, Dictionary<string, object>> tables = new Dictionary<GameDataType, Dictionary<string, object>>();

        public string CurrentBgFiles { get; set; }
        public int CurrentLevelID { get; set; }
        public int CurrentFloorAmount { get; set; }
        public int CurrentFloorOfGirl { get; set; }
        public Material CurrentColumnMat { get; private set; }
        public Material CurrentDebrisMat { get; private set; }

        void Awake()
        {
            foreach (GameDataType type in Enum.GetValues(typeof(GameDataType)))
            {
                tables[type] = LoadTable(type);
            }
        }

        /// <summary>
        /// Reads Resources/Data/[type].csv: the header row names the fields of the class of the same
        /// name, and each row is one item keyed by its first column.
        /// </summary>
        Dictionary<string, object> LoadTable(GameDataType type)
        {
            Type itemType = typeof(Level).Assembly.GetType(typeof(Level).Namespace + "." + type);
            string text = Resources.Load<TextAsset>("Data/" + type).text;
            string[] rows = text.Replace("\r", string.Empty).Split('\n', StringSplitOptions.RemoveEmptyEntries);
            string[] header = rows[0].Split(',');
            Dictionary<string, object> table = new Dictionary<string, object>();
            for (int i = 1; i < rows.Length; i++)
            {
                string[] cells = rows[i].Split(',');
                object item = Activator.CreateInstance(itemType);
                for (int j = 0; j < header.Length; j++)
                {
                    FieldInfo field = itemType.GetField(header[j]);
                    field.SetValue(item, Convert.ChangeType(cells[j], field.FieldType, CultureInfo.InvariantCulture));
                }
                table[cells[0]] = item;
            }
            return table;
        }

        public object GetCurrentData(GameDataType type, string id)
        {
            return tables[type][id];
        }

        public int GetLevelAmount()
        {
            return tables[GameDataType.Level].Count;
        }

        public List<string> GetStoryLevelIDs()
        {
            return new List<string>(tables[GameDataType.Level].Keys);
        }

        /// <summary>
        /// Loads the column and debris materials of the current background.
        /// </summary>
        public void SetBgRelatedMat()
        {
            CurrentColumnMat = Resources.Load<Material>("Materials/" + CurrentBgFiles + "_column");
            CurrentDebrisMat = Resources.Load<Material>("Materials/" + CurrentBgFiles + "_debris");
        }
    }
}
