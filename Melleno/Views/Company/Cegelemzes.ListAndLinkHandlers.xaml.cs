/*
 * Handles taps and paging in the company analysis view, working on the loaded response `res`.
 * Detail links scroll the parent CompanyPage and expand an accordion section. "Load more" buttons
 * append the next slice of at most 10 items from a `res` list to a bound item source. Link labels
 * open a relation network through the parent page, and grid events style and size the financial
 * table rows. Each list keeps its paging position in an index field on `res` (cegjogIndex,
 * tulajdonosokIndex, zrttulajdonosokIndex, vtulajIndex, vtulajIndex2), so every tap resumes where
 * the last one stopped. The legal predecessor and successor handlers search off the UI thread and
 * return to the main thread for every UI change and for navigation.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    public partial class Cegelemzes : ContentView
    {
        /// <summary>
        /// Publishes "ScrollTo" through MessagingCenter, with the parent page as sender and the
        /// target layout as argument, so a subscriber scrolls there; it then opens the matching
        /// accordion item. StabilityDetails and PenzugyiAdatokDetails work the same way.
        /// </summary>
        private void QuickReportDetails(object sender, EventArgs e)
        {
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", QuickReportReszletekLayout);
            accordionItemQuickReportReszletek.IsExpanded = true;
        }

        private void StabilityDetails(object sender, EventArgs e)
        {
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", StabilityReszletekLayout);
            accordionItemStabilityReszletek.IsExpanded = true;
        }

        /// <summary>
        /// Appends the next page of up to 10 entries from res.tulajvez.cegjog. Example: 23 entries
        /// with cegjogIndex 20 gives GetRange(20, Math.Min(10, 3)), which adds 3 rows; the index
        /// becomes 23, equals Count, and the button is hidden.
        /// </summary>
        private void LoadMoreEligibleForRegistrationListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                Syncfusion.XForms.Buttons.SfButton tappedButton = sender as Syncfusion.XForms.Buttons.SfButton;
                // Once the index has reached Count, nothing is added, but the accordion size is
                // still refreshed below.
                if (res.tulajvez.cegjog.Count > res.tulajvez.cegjogIndex)
                {
                    foreach (Cegjog item in res.tulajvez.cegjog.GetRange(res.tulajvez.cegjogIndex, Math.Min(10, res.tulajvez.cegjog.Count - res.tulajvez.cegjogIndex)))
                    {
                        string anyjaneve = "";
                        // The mother's name is shown in parentheses, after the localized short
                        // label, only when it is non-null and non-empty; otherwise the text stays
                        // empty.
                        if (item.anyjaneve != null && item.anyjaneve != "")
                        {
                            anyjaneve = "(" + Resx.AppResources.MotherNameShort + ": " + item.anyjaneve + ")";
                        }
                        string tisztseg = "";
                        // A null position type becomes an empty string, so the view model never
                        // receives null for it.
                        if (item.szemely_tisztseg_tipus != null)
                        {
                            tisztseg = item.szemely_tisztseg_tipus;
                        }

                        CegjegyzesreJogosultItemSource.Add(new CegjegyzesreJogosultViewModel(item.nev, anyjaneve, tisztseg, item.szem_kapcs_halo, item.kapcs_halo, false));
                    }
                    // Advances by the same count passed to GetRange, so the next tap starts right
                    // after the last row added and never reads past the end of the list.
                    res.tulajvez.cegjogIndex = res.tulajvez.cegjogIndex + Math.Min(10, res.tulajvez.cegjog.Count - res.tulajvez.cegjogIndex);
                    if (res.tulajvez.cegjogIndex >= res.tulajvez.cegjog.Count)
                    {
                        tappedButton.IsVisible = false;
                    }
                }
                // Makes the owners and executives accordion measure itself again, so the newly
                // added rows are not cut off.
                accordionItemTulajdonosokEsVezetok.ForceUpdateSize();
            }
            catch (Exception ex)
            {
                // Logs the company Id and the stack trace, and does not rethrow, so a failed page
                // leaves earlier rows and the index as they were before the failing step.
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Pages through res.tulajvez.tulajdonosok in steps of 10, like the signatory list, and
        /// builds one combined influence and voting text for each owner.
        /// </summary>
        private void LoadMoreOwnersListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                Syncfusion.XForms.Buttons.SfButton tappedButton = sender as Syncfusion.XForms.Buttons.SfButton;
                if (res.tulajvez.tulajdonosok.Count > res.tulajvez.tulajdonosokIndex)
                {
                    foreach (Tulajdonos item in res.tulajvez.tulajdonosok.GetRange(res.tulajvez.tulajdonosokIndex, Math.Min(10, res.tulajvez.tulajdonosok.Count - res.tulajvez.tulajdonosokIndex)))
                    {
                        string anyjaneve = "";
                        if (item.anyjaneve != null && item.anyjaneve != "")
                        {
                            anyjaneve = "(" + Resx.AppResources.MotherNameShort + ": " + item.anyjaneve + ")";
                        }
                        string befolyas = "";
                        string szavazatiJog = "";

                        // A null value is written back into the model item as "", so later reads
                        // of this item also see an empty string.
                        if (item.befolyas_merteke == null) item.befolyas_merteke = "";
                        // Values that already contain "%", or are empty, are kept as they are; a
                        // bare number gets " %" appended. Example: "25" becomes "25 %", while
                        // "25%" stays "25%".
                        if (item.befolyas_merteke.Contains("%") || item.befolyas_merteke.Equals(""))
                        {
                            befolyas = item.befolyas_merteke;
                        }
                        else
                        {
                            befolyas = item.befolyas_merteke + " %";
                        }
                        if (item.szavazati_jog_merteke == null) item.szavazati_jog_merteke = "";
                        if (item.szavazati_jog_merteke.Contains("%") || item.szavazati_jog_merteke.Equals(""))
                        {
                            szavazatiJog = item.szavazati_jog_merteke;
                        }
                        else
                        {
                            szavazatiJog = item.szavazati_jog_merteke + " %";
                        }
                        string merteke = "";
                        // Combines the two parts. When both are present, "25 %" and "30 %" become
                        // "25 % / 30 %". When only one is present, that part is used alone. When
                        // neither is present, the text stays empty.
                        if (befolyas == "" && szavazatiJog == "")
                        {
                            merteke = "";
                        }
                        else if (befolyas != "" && szavazatiJog != "")
                        {
                            merteke = befolyas + " / " + szavazatiJog;
                        }
                        else
                        {
                            merteke = befolyas + szavazatiJog;
                        }
                        // The localized heading line and the optional source date are added only
                        // when some value exists. This gives, for example, heading + newline + "25
                        // % / 30 % (" + SourceDate + ": " + date + ")".
                        if (merteke != "")
                        {
                            merteke = Resx.AppResources.InfluenceNumberOfShares + Environment.NewLine + merteke;
                            if (item.befolyas_merteke_datum != null) merteke = merteke + " (" + Resx.AppResources.SourceDate + ": " + item.befolyas_merteke_datum + ")";
                        }

                        TulajdonosokItemSource.Add(new TulajdonosokViewModel(item.nev, anyjaneve, merteke, item.szem_kapcs_halo, item.kapcs_halo));
                    }
                    res.tulajvez.tulajdonosokIndex = res.tulajvez.tulajdonosokIndex + Math.Min(10, res.tulajvez.tulajdonosok.Count - res.tulajvez.tulajdonosokIndex);
                    if (res.tulajvez.tulajdonosokIndex >= res.tulajvez.tulajdonosok.Count)
                    {
                        tappedButton.IsVisible = false;
                    }
                    // In this handler the size refresh runs only when rows were added, unlike the
                    // other load-more handlers.
                    accordionItemTulajdonosokEsVezetok.ForceUpdateSize();
                }
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// The sender is a Label whose BindingContext is the row's view model. The row's
        /// Szem_kapcs_halo value goes to LoadKapcsHalo on the parent page. Any exception is
        /// ignored, so a failed tap does nothing.
        /// </summary>
        private void TulajSzemKapcsHaloClicked(object sender, EventArgs e)
        {
            try
            {
                TulajdonosokViewModel row = (((Label)sender).BindingContext as TulajdonosokViewModel);
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Szem_kapcs_halo);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same as TulajSzemKapcsHaloClicked, but passes the row's Kapcs_halo value.
        /// </summary>
        private void TulajKapcsHaloClicked(object sender, EventArgs e)
        {
            try
            {
                TulajdonosokViewModel row = (((Label)sender).BindingContext as TulajdonosokViewModel);
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Kapcs_halo);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Signatory rows use CegjegyzesreJogosultViewModel as BindingContext. This handler passes
        /// Szem_kapcs_halo to the parent page.
        /// </summary>
        private void CegjogSzemKapcsHaloClicked(object sender, EventArgs e)
        {
            try
            {
                CegjegyzesreJogosultViewModel row = (((Label)sender).BindingContext as CegjegyzesreJogosultViewModel);
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Szem_kapcs_halo);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Passes the signatory row's Kapcs_halo value to the parent page's LoadKapcsHalo.
        /// </summary>
        private void CegjogKapcsHaloClicked(object sender, EventArgs e)
        {
            try
            {
                CegjegyzesreJogosultViewModel row = (((Label)sender).BindingContext as CegjegyzesreJogosultViewModel);
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Kapcs_halo);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Maps a Vtulaj field by field into a VtulajViewModel for the first final-owner list.
        /// AddVtulajElem2 below does the same mapping but adds to VtulajItemSource2.
        /// </summary>
        private void AddVtulajElem(Vtulaj item)
        {
            VtulajItemSource.Add(new VtulajViewModel(item.nev, item.anyja, item.cim, item.orsz, item.bef, item.ugras, item.szem_kapcs_halo, item.kapcs_halo));
        }

        private void AddVtulajElem2(Vtulaj item)
        {
            VtulajItemSource2.Add(new VtulajViewModel(item.nev, item.anyja, item.cim, item.orsz, item.bef, item.ugras, item.szem_kapcs_halo, item.kapcs_halo));
        }

        /// <summary>
        /// Pages through res.tulajvez.zrttulajdonosok in steps of 10, like the other owner lists,
        /// showing only name, address and influence.
        /// </summary>
        private void LoadMoreZrtOwnersListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                Syncfusion.XForms.Buttons.SfButton tappedButton = sender as Syncfusion.XForms.Buttons.SfButton;
                if (res.tulajvez.zrttulajdonosok.Count > res.tulajvez.zrttulajdonosokIndex)
                {
                    foreach (ZrtTulajdonos item in res.tulajvez.zrttulajdonosok.GetRange(res.tulajvez.zrttulajdonosokIndex, Math.Min(10, res.tulajvez.zrttulajdonosok.Count - res.tulajvez.zrttulajdonosokIndex)))
                    {
                        string lakcim = "";
                        // A null or empty address becomes "", so the view model never receives
                        // null for it.
                        if (item.cim != null && item.cim != "")
                        {
                            lakcim = item.cim;
                        }
                        else
                        {
                            lakcim = "";
                        }
                        string befolyas = "";
                        // The influence value is passed on as it is, with no "%" added, unlike the
                        // owner list above; null or empty becomes "".
                        if (item.befolyas != null && item.befolyas != "")
                        {
                            befolyas = item.befolyas;
                        }
                        else
                        {
                            befolyas = "";
                        }

                        ZrtTulajdonosokItemSource.Add(new ZrtTulajdonosokViewModel(item.nev, lakcim, befolyas));
                    }
                    // Same index rule as the other lists: move forward by the number of rows just
                    // added, and hide the button once the end is reached.
                    res.tulajvez.zrttulajdonosokIndex = res.tulajvez.zrttulajdonosokIndex + Math.Min(10, res.tulajvez.zrttulajdonosok.Count - res.tulajvez.zrttulajdonosokIndex);
                    if (res.tulajvez.zrttulajdonosokIndex >= res.tulajvez.zrttulajdonosok.Count)
                    {
                        tappedButton.IsVisible = false;
                    }
                }
                accordionItemTulajdonosokEsVezetok.ForceUpdateSize();
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Pages through the final owners whose tablazat is 1. The filtered list is rebuilt on each
        /// tap, so vtulajIndex counts positions in that filtered list, not in res.vtulaj.
        /// </summary>
        private void LoadMoreVegsoTulajdonosokListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                Syncfusion.XForms.Buttons.SfButton tappedButton = sender as Syncfusion.XForms.Buttons.SfButton;
                List<Vtulaj> table1Owners = res.vtulaj.Where(i => i.tablazat == 1).ToList();
                if (table1Owners.Count > res.vtulajIndex)
                {
                    foreach (Vtulaj item in table1Owners.GetRange(res.vtulajIndex, Math.Min(10, table1Owners.Count - res.vtulajIndex)))
                    {
                        AddVtulajElem(item);
                    }

                    res.vtulajIndex = res.vtulajIndex + Math.Min(10, table1Owners.Count - res.vtulajIndex);

                    if (res.vtulajIndex >= table1Owners.Count)
                    {
                        tappedButton.IsVisible = false;
                    }
                }
                // Both final-owner tables sit in the same accordion item, so each of their
                // handlers refreshes accordionItemVegsoTulajdonosok.
                accordionItemVegsoTulajdonosok.ForceUpdateSize();
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same as LoadMoreVegsoTulajdonosokListButtonClicked, for rows with tablazat 2. It keeps
        /// its own index, vtulajIndex2, and fills VtulajItemSource2, so the two tables page
        /// separately.
        /// </summary>
        private void LoadMoreVegsoTulajdonosokListButtonClicked2(object sender, EventArgs e)
        {
            try
            {
                Syncfusion.XForms.Buttons.SfButton tappedButton = sender as Syncfusion.XForms.Buttons.SfButton;
                List<Vtulaj> table2Owners = res.vtulaj.Where(i => i.tablazat == 2).ToList();
                if (table2Owners.Count > res.vtulajIndex2)
                {
                    foreach (Vtulaj item in table2Owners.GetRange(res.vtulajIndex2, Math.Min(10, table2Owners.Count - res.vtulajIndex2)))
                    {
                        AddVtulajElem2(item);
                    }

                    res.vtulajIndex2 = res.vtulajIndex2 + Math.Min(10, table2Owners.Count - res.vtulajIndex2);

                    if (res.vtulajIndex2 >= table2Owners.Count)
                    {
                        tappedButton.IsVisible = false;
                    }
                }
                accordionItemVegsoTulajdonosok.ForceUpdateSize();
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Final-owner rows open only the Szem_kapcs_halo value through the parent page; failures
        /// are ignored.
        /// </summary>
        private void VtulajKapcsHaloClicked(object sender, EventArgs e)
        {
            try
            {
                VtulajViewModel row = (((Label)sender).BindingContext as VtulajViewModel);
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Szem_kapcs_halo);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Styles the financial data grid cells by row. Row 1 is bold white text on the
        /// NormalButtonBackgroundColor resource. Row 2 uses the same colors with the regular
        /// weight. All other rows, including row 0, get bold NormalTextColor text on white in both
        /// column branches.
        /// </summary>
        private void DataGrid_QueryCellStyle(object sender, Syncfusion.SfDataGrid.XForms.QueryCellStyleEventArgs e)
        {
            if (e.RowIndex == 1)
            {
                e.Style.BackgroundColor = (Color)Application.Current.Resources["NormalButtonBackgroundColor"];
                e.Style.ForegroundColor = Color.White;
                e.Style.FontAttribute = FontAttributes.Bold;
                // iOS takes the font's PostScript name, while other platforms take the
                // "file#family" form for a bundled font file.
                e.Style.Font = Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
            }
            else if (e.RowIndex == 2)
            {
                e.Style.BackgroundColor = (Color)Application.Current.Resources["NormalButtonBackgroundColor"];
                e.Style.ForegroundColor = Color.White;
                e.Style.FontAttribute = FontAttributes.None;
                e.Style.Font = Device.RuntimePlatform == "iOS" ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#AvenirNext-Regular";
            }
            else
            {
                if (e.ColumnIndex == 0)
                {
                    e.Style.BackgroundColor = Color.White;
                    e.Style.ForegroundColor = (Color)Application.Current.Resources["NormalTextColor"];
                    e.Style.FontAttribute = FontAttributes.Bold;
                    e.Style.Font = Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
                }
                else
                {
                    e.Style.BackgroundColor = Color.White;
                    e.Style.ForegroundColor = (Color)Application.Current.Resources["NormalTextColor"];
                    e.Style.FontAttribute = FontAttributes.Bold;
                    e.Style.Font = Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
                }
            }
            // Marks the event as handled so the grid applies this style instead of its default.
            e.Handled = true;
        }

        /// <summary>
        /// Sets fixed heights of 20 for row 1 and 60 for row 2. Row 0 is not handled, so the grid
        /// keeps its default height there.
        /// </summary>
        private void DataGrid_QueryRowHeight(object sender, Syncfusion.SfDataGrid.XForms.QueryRowHeightEventArgs e)
        {
            if (e.RowIndex == 1)
            {
                e.Height = 20;
                e.Handled = true;
                return;
            }
            else if (e.RowIndex == 2)
            {
                e.Height = 60;
                e.Handled = true;
                return;
            }
            else
            {
                if (e.RowIndex != 0)
                {
                    // Other rows are sized to their content as measured by
                    // SfDataGridHelpers.GetRowHeight on PenzugyiAdatokTablazat, plus 5 units of
                    // padding.
                    e.Height = Syncfusion.SfDataGrid.XForms.SfDataGridHelpers.GetRowHeight(PenzugyiAdatokTablazat, e.RowIndex) + 5;
                    e.Handled = true;
                }
            }
        }

        private void PenzugyiAdatokDetails(object sender, EventArgs e)
        {
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", PenzugyiAdatokReszletekLayout);
            accordionItemPenzugyiAdatokReszletek.IsExpanded = true;
        }

        /// <summary>
        /// A running busy indicator acts as the guard, so repeated taps while a search is in
        /// progress do nothing. The arrow is swapped for the spinner before the search starts.
        /// </summary>
        private void LoadLegalPredecessor(object sender, EventArgs e)
        {
            if (!LegalPredecessorBusyIndicator.IsRunning)
            {
                LegalPredecessorArrow.IsVisible = false;
                LegalPredecessorBusyIndicator.IsVisible = true;
                LegalPredecessorBusyIndicator.IsRunning = true;


                try
                {
                    string companyId = res.alapadatok.jogelod;

                    long idValue;
                    // Only a legal predecessor id that parses as a long greater than 80000000
                    // starts a search.
                    if (long.TryParse(companyId, out idValue))
                    {
                        if (idValue > 80000000)
                        {
                            // The search runs on a task-pool thread. The catch below covers only
                            // the synchronous part of this method: reading the id and starting the
                            // task.
                            Task.Factory.StartNew(async () =>
                            {
                                // Sends the id as the company name query, asking for at most one
                                // result and including ceased companies.
                                var foundCompanyResult = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest()
                                { cegnev = companyId, maxcount = 1, megszuntcegekis = true });

                                int httpStatusCode = (int)foundCompanyResult.HttpStatusCode;
                                CegLista resultList = foundCompanyResult.Response.exact;

                                bool success = foundCompanyResult.WasSuccessful;

                                // The arrow and spinner are restored on the main thread as soon as
                                // the search returns, before and regardless of the result check
                                // below.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    LegalPredecessorArrow.IsVisible = true;
                                    LegalPredecessorBusyIndicator.IsVisible = false;
                                    LegalPredecessorBusyIndicator.IsRunning = false;
                                });

                                if (success && resultList != null && resultList.list != null && resultList.list.Count > 0)
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        // Navigation must run on the main thread. The page title
                                        // is the short name when it is non-empty, otherwise the
                                        // long name; the seat, status code and searched id are
                                        // passed along too.
                                        Navigation.PushAsync(new CompanyPage(_dependencyContainer, resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev, resultList.list[0].Szekhely, resultList.list[0].AllapotKod, companyId, false));
                                    });
                                }
                            });
                        }
                    }
                }
                catch (Exception)
                {
                    // Restores the arrow and stops the spinner if the synchronous part of this
                    // method throws.
                    LegalPredecessorArrow.IsVisible = true;
                    LegalPredecessorBusyIndicator.IsVisible = false;
                    LegalPredecessorBusyIndicator.IsRunning = false;
                }
            }
        }

        /// <summary>
        /// Mirrors LoadLegalPredecessor, using res.alapadatok.jogutod and the successor arrow and
        /// spinner. Although it is declared async, its body has no await, so it returns once the
        /// search task has been started.
        /// </summary>
        private async void LoadLegalSuccessor(object sender, EventArgs e)
        {
            if (!LegalSuccessorBusyIndicator.IsRunning)
            {
                LegalSuccessorArrow.IsVisible = false;
                LegalSuccessorBusyIndicator.IsVisible = true;
                LegalSuccessorBusyIndicator.IsRunning = true;


                try
                {
                    string companyId = res.alapadatok.jogutod;

                    long idValue;
                    if (long.TryParse(companyId, out idValue))
                    {
                        if (idValue > 80000000)
                        {
                            Task.Factory.StartNew(async () =>
                            {
                                var foundCompanyResult = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest()
                                { cegnev = companyId, maxcount = 1, megszuntcegekis = true });

                                int httpStatusCode = (int)foundCompanyResult.HttpStatusCode;
                                CegLista resultList = foundCompanyResult.Response.exact;

                                bool success = foundCompanyResult.WasSuccessful;

                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    LegalSuccessorArrow.IsVisible = true;
                                    LegalSuccessorBusyIndicator.IsVisible = false;
                                    LegalSuccessorBusyIndicator.IsRunning = false;
                                });

                                // On success with at least one match, the first match is opened as
                                // a new CompanyPage, in the same way as the predecessor link.
                                if (success && resultList != null && resultList.list != null && resultList.list.Count > 0)
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Navigation.PushAsync(new CompanyPage(_dependencyContainer, resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev, resultList.list[0].Szekhely, resultList.list[0].AllapotKod, companyId, false));
                                    });
                                }
                            });
                        }
                    }
                }
                catch (Exception)
                {
                    LegalSuccessorArrow.IsVisible = true;
                    LegalSuccessorBusyIndicator.IsVisible = false;
                    LegalSuccessorBusyIndicator.IsRunning = false;
                }
            }
        }
    }
}
