/*
 * Keeps a most-recent-first history of up to 25 PersonListModel entries in a JSON file and mirrors
 * it into the static PersonHistoryViewModel lists, List holding all entries and ShortList the
 * first five. Add reads the stored history through GetList, moves the new entry to the front and
 * rewrites the file before refreshing both lists on the main thread. GetList fills the lists only
 * while List is empty, so after the first load the lists change only through Add and ClearHistory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melleno.Models.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    public class PersonHistory
    {
        /// <summary>
        /// Async void: callers cannot await it, and its errors are only logged.
        /// </summary>
        public static async void Add(PersonListModel model, DependencyContainer dependencyContainer)
        {
            try
            {
                List<PersonListModel> history = new List<PersonListModel>();

                var list = await GetList(dependencyContainer);

                foreach (var item in list)
                {
                    // Entries are matched by ID, so a re-added person moves to the front instead
                    // of appearing twice.
                    if (model.ID != item.ID)
                    {
                        history.Add(item);
                    }
                }

                history.Insert(0, model);

                // With 25 stored entries and a new ID the list reaches 26 and the oldest, last
                // entry is dropped.
                if (history.Count > 25)
                {
                    history = history.GetRange(0, 25);
                }

                string json = JsonConvert.SerializeObject(history);

                // The file is written before the view model is touched, so a write failure skips
                // the UI refresh.
                await StorageHelper.WriteTextAllAsync("PersonHistory.json", json);

                Device.BeginInvokeOnMainThread(() =>
                {
                    PersonHistoryViewModel.List.Clear();
                    foreach (var item in history)
                    {
                        PersonHistoryViewModel.List.Add(item);
                    }

                    // The short list is rebuilt whenever it differs from the first five items,
                    // so reordering within a full short list is shown.
                    if (!PersonHistoryViewModel.ShortList.SequenceEqual(history.Take(5)))
                    {
                        PersonHistoryViewModel.ShortList.Clear();
                        foreach (var item in history.Take(5))
                        {
                            PersonHistoryViewModel.ShortList.Add(item);
                        }
                    }
                });
            }
            catch (Exception exc)
            {
                dependencyContainer.LoggerClass.LogError("Add to person history error: " + exc.Message, "Add");
            }
        }

        /// <summary>
        /// Returns the stored history, or an empty collection when reading or parsing fails.
        /// </summary>
        public static async Task<System.Collections.ObjectModel.ObservableCollection<PersonListModel>> GetList(DependencyContainer dependencyContainer)
        {
            System.Collections.ObjectModel.ObservableCollection<PersonListModel> result = new System.Collections.ObjectModel.ObservableCollection<PersonListModel>();
            try
            {
                var res = await StorageHelper.ReadAllTextAsync("PersonHistory.json");
                System.Collections.ObjectModel.ObservableCollection<PersonListModel> history = null;

                // A missing, empty or "[{}]" file counts as no history; ClearHistory relies on
                // this by writing an empty string.
                if (res == null || res == "" || res == "[{}]")
                {
                    history = new System.Collections.ObjectModel.ObservableCollection<PersonListModel>();
                }
                else
                {
                    history = JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<PersonListModel>>(res);
                }
                if (history == null)
                {
                    history = new System.Collections.ObjectModel.ObservableCollection<PersonListModel>();
                }

                result = history;
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Filling only when List is empty keeps this read from overwriting lists that
                    // Add has already updated.
                    if (PersonHistoryViewModel.List.Count == 0)
                    {
                        PersonHistoryViewModel.List.Clear();
                        foreach (var item in history)
                        {
                            PersonHistoryViewModel.List.Add(item);
                        }

                        PersonHistoryViewModel.ShortList.Clear();
                        foreach (var item in history.Take(5))
                        {
                            PersonHistoryViewModel.ShortList.Add(item);
                        }
                    }
                });
            }
            catch (Exception exc)
            {
                dependencyContainer.LoggerClass.LogError("Add to person history error: " + exc.Message, "GetList");
            }
            return result;
        }

        public static async void ClearHistory(DependencyContainer dependencyContainer)
        {
            // An empty file is read back as empty history by GetList. The view model lists are
            // cleared here, because GetList only refills List when it is empty.
            Device.BeginInvokeOnMainThread(() =>
            {
                PersonHistoryViewModel.List.Clear();
                PersonHistoryViewModel.ShortList.Clear();
            });
            // Awaited before the reload so GetList reads the emptied file.
            await StorageHelper.WriteTextAllAsync("PersonHistory.json", "");
            await GetList(dependencyContainer);
        }
    }
}
