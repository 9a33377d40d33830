/*
 * Holds the player's coins, open slots and open ads, written to and read from an IStorage as a
 * single JsonUtility string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Global
{
    [Serializable]
        public class User
    {
        public int Coins = 1000;
        public List<int> OpenSlots = new List<int>();
        public List<string> OpenAds = new List<string>();
        private IStorage _storage;
        public User(IStorage storage)
        {
            _storage = storage;
        }
        private void SaveData()
        {
            _storage.Save(JsonUtility.ToJson(this));
        }
        private void LoadData()
        {
            // FromJson builds a new User, so its fields are copied into this instance.
            var result = JsonUtility.FromJson<User>(_storage.Load());
            Coins = result.Coins;
            OpenSlots = result.OpenSlots;
            OpenAds = result.OpenAds;
        }
    }
}
