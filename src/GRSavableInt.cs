/*
 * An int that is saved masked through SavePlayerData. Get returns null when nothing is saved
 * under the id.
 */
using UnityEngine;

namespace moon.telvalio
{
    public class GRSavableInt
    {
        public int Value;

        public void Save(string id)
        {
            SavePlayerData.SetInt(id, Value);
        }

        public static GRSavableInt Get(string id)
        {
            if (!PlayerPrefs.HasKey(GRHash.GetHash(id)))
            {
                return null;
            }
            GRSavableInt saved = new GRSavableInt();
            saved.Value = SavePlayerData.GetInt(id);
            return saved;
        }
    }
}
