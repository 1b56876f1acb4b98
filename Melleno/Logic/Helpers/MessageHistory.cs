/*
 * Keeps two in-memory lists of message IDs, read and opted out, each persisted as a JSON integer
 * array in its own storage file. The Load methods replace a list from its file, treating a
 * missing, empty or "[{}]" file and a null result as an empty list. The Add and Clear methods
 * change the list and then rewrite the whole file from it, so Load should run first or the file is
 * overwritten with only what is in memory.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Melleno.Logic.Helpers
{
    public class MessageHistory
    {
        public static List<int> ReadMessages = new List<int>();
        public static List<int> OptOutMessages = new List<int>();
        /// <summary>
        /// Replaces ReadMessages entirely; entries added before this call are lost.
        /// </summary>
        public static async Task LoadReadMessages()
        {
            var res = await StorageHelper.ReadAllTextAsync("ReadMessages.json");

            if (res == null || res == "" || res == "[{}]")
            {
                ReadMessages = new List<int>();
            }
            else
            {
                ReadMessages = JsonConvert.DeserializeObject<List<int>>(res);
            }
            // Deserializing the literal "null" yields null, which is turned into an empty list
            // here.
            if (ReadMessages == null)
            {
                ReadMessages = new List<int>();
            }
        }

        public static void AddToReadMessages(int id)
        {
            // Duplicates are ignored and cause no file write.
            if (!ReadMessages.Contains(id))
            {
                ReadMessages.Add(id);

                string json = JsonConvert.SerializeObject(ReadMessages);
                // The write is started without awaiting it, so the method returns before the file
                // is updated.
                StorageHelper.WriteTextAllAsync("ReadMessages.json", json);
            }
        }

        public static void ClearReadMessages()
        {
            // Writes an empty array ("[]"), which Load reads back as an empty list.
            ReadMessages.Clear();
            string json = JsonConvert.SerializeObject(ReadMessages);
            StorageHelper.WriteTextAllAsync("ReadMessages.json", json);
        }

        /// <summary>
        /// Same handling as LoadReadMessages, for the opt-out file.
        /// </summary>
        public static async Task LoadOptOutMessages()
        {
            var res = await StorageHelper.ReadAllTextAsync("OptOutMessages.json");

            if (res == null || res == "" || res == "[{}]")
            {
                OptOutMessages = new List<int>();
            }
            else
            {
                OptOutMessages = JsonConvert.DeserializeObject<List<int>>(res);
            }
            if (OptOutMessages == null)
            {
                OptOutMessages = new List<int>();
            }
        }

        public static void AddToOptOutMessages(int id)
        {
            if (!OptOutMessages.Contains(id))
            {
                OptOutMessages.Add(id);

                string json = JsonConvert.SerializeObject(OptOutMessages);
                StorageHelper.WriteTextAllAsync("OptOutMessages.json", json);
            }
        }

        public static void ClearOptOutMessages()
        {
            OptOutMessages.Clear();
            string json = JsonConvert.SerializeObject(OptOutMessages);
            StorageHelper.WriteTextAllAsync("OptOutMessages.json", json);
        }
    }
}
