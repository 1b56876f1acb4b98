/*
 * Keeps a most-recent-first list of viewed companies in CompanyHistory.json and mirrors it into
 * the static CompanyHistoryViewModel.List and ShortList collections. GetList reads and parses the
 * file. Add merges a new entry into what GetList returns and writes the result back. ClearHistory
 * empties the file and reloads. Add and GetList rebuild both view-model lists on the main thread,
 * with ShortList holding at most the first five entries, and they log errors instead of throwing
 * them.
 */
using Melleno.Models.Helpers;
using Melleno.Models.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    public static class CompanyHistory
    {
        public static async void Add(CompanyHistoryModel model, DependencyContainer dependencyContainer)
        {
            try
            {
                // Entries with the same Id as the new model are skipped, so re-adding a company
                // moves it to the front instead of duplicating it; e.g. history [B, A, C] plus new
                // A becomes [A, B, C].
                List<CompanyHistoryModel> history = new List<CompanyHistoryModel>();
                // GetList also refills the view-model lists from the old file content; the rebuild
                // at the end of this method then replaces that with the updated list.
                var historyInFile = await GetList(dependencyContainer);
                foreach (var item in historyInFile)
                {
                    if (model.Id != item.Id)
                    {
                        history.Add(item);
                    }
                }
                history.Insert(0, model);
                // Caps the history at 25 entries: adding a 26th distinct company drops the oldest
                // one at the end.
                if (history.Count > 25)
                {
                    history = history.GetRange(0, 25);
                }
                var json = JsonConvert.SerializeObject(history);
                await StorageHelper.WriteTextAllAsync("CompanyHistory.json", json);

                // Both collections are cleared and refilled from the list just written, so the UI
                // lists match the file; ShortList gets only the first five.
                Device.BeginInvokeOnMainThread(() =>
                {
                    CompanyHistoryViewModel.List.Clear();
                    foreach (var item in history)
                    {
                        CompanyHistoryViewModel.List.Add(new CompanyHistoryViewModel(item.Name, item.Address, item.Status, item.Id));
                    }
                    CompanyHistoryViewModel.ShortList.Clear();
                    foreach (var item in history.Take(5))
                    {
                        CompanyHistoryViewModel.ShortList.Add(new CompanyHistoryViewModel(item.Name, item.Address, item.Status, item.Id));
                    }
                });
            }
            catch (Exception ex)
            {
                dependencyContainer.LoggerClass.LogError("Add to company history error: " + ex.Message);
            }
        }
        /// <summary>
        /// Returns an empty collection rather than null when the file is missing, empty or
        /// unparsable, or when reading fails, because result starts empty and errors are caught.
        /// </summary>
        public static async Task<ObservableCollection<CompanyHistoryModel>> GetList(DependencyContainer dependencyContainer)
        {
            ObservableCollection<CompanyHistoryModel> result = new ObservableCollection<CompanyHistoryModel>();
            try
            {
                ObservableCollection<CompanyHistoryModel> history;
                var json = await StorageHelper.ReadAllTextAsync("CompanyHistory.json");
                // Null, an empty string or the literal "[{}]" all count as no history; "[{}]"
                // would otherwise deserialize into one entry with no values.
                if (json == null || json == "" || json == "[{}]")
                {
                    history = new ObservableCollection<CompanyHistoryModel>();
                }
                else
                {
                    history = JsonConvert.DeserializeObject<ObservableCollection<CompanyHistoryModel>>(json);
                }
                // DeserializeObject can return null, e.g. for the JSON text "null", so it is
                // replaced with an empty collection.
                if (history == null)
                {
                    history = new ObservableCollection<CompanyHistoryModel>();
                }

                result = history;
                Device.BeginInvokeOnMainThread(() =>
                {
                    CompanyHistoryViewModel.List.Clear();
                    foreach (var item in history)
                    {
                        CompanyHistoryViewModel.List.Add(new CompanyHistoryViewModel(item.Name, item.Address, item.Status, item.Id));
                    }
                    CompanyHistoryViewModel.ShortList.Clear();
                    foreach (var item in history.Take(5))
                    {
                        CompanyHistoryViewModel.ShortList.Add(new CompanyHistoryViewModel(item.Name, item.Address, item.Status, item.Id));
                    }
                });
            }
            catch (Exception ex)
            {
                dependencyContainer.LoggerClass.LogError("Add to company history error: " + ex.Message);
            }

            return result;
        }

        public static async void ClearHistory(DependencyContainer dependencyContainer)
        {
            // Writing an empty string makes the following GetList treat the file as empty, so this
            // call also clears both view-model lists.
            await StorageHelper.WriteTextAllAsync("CompanyHistory.json", "");
            await GetList(dependencyContainer);
        }
    }
}
