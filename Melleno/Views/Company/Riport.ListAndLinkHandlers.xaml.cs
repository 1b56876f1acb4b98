/*
 * Handles taps in the company report view. It pages more ultimate-owner rows into an accordion,
 * opens an owner's relationship network, scrolls to and expands detail sections, and navigates to
 * a legal predecessor or successor company. The paging handler keeps its position in
 * res.vtulajIndex2, so repeated taps continue where the last one stopped. The predecessor and
 * successor handlers share one pattern: swap the arrow for a busy indicator, run a quick search
 * off the UI thread, restore the indicator on the main thread, then push a new CompanyPage for the
 * first exact match. The running indicator also serves as the check against starting a second
 * search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Newtonsoft.Json;
using Syncfusion.XForms.Buttons;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    public partial class Riport : ContentView
    {
        private void LoadMoreVegsoTulajdonosokListButtonClicked2(object sender, EventArgs e)
        {
            try
            {
                SfButton b = sender as SfButton;
                // Only owners whose tablazat is 2 belong to this list. The filter is rebuilt from
                // res.vtulaj on every tap and Where keeps the source order, so the saved index
                // still points at the next unshown row.
                List<Vtulaj> filteredVt = res.vtulaj.Where(i => i.tablazat != null && i.tablazat == 2).ToList();
                if (filteredVt.Count > res.vtulajIndex2)
                {
                    // Takes at most ten rows starting at the saved index; for example, with 23
                    // filtered owners and index 20, Min(10, 3) yields the last 3 rows.
                    foreach (Vtulaj vt in filteredVt.GetRange(res.vtulajIndex2, Math.Min(10, (filteredVt.Count - res.vtulajIndex2))))
                    {
                        AddVtulajElem2(vt);
                    }
                    // Advances the index by the same count just added, so it never passes
                    // filteredVt.Count.
                    res.vtulajIndex2 += Math.Min(10, (filteredVt.Count - res.vtulajIndex2));
                    // Once every row is shown, the button hides itself, so no later tap asks for
                    // an empty range.
                    if (res.vtulajIndex2 >= filteredVt.Count)
                        b.IsVisible = false;
                }
                // Resizes the accordion item after rows are added so that its height covers them.
                accordionItemVegsoTulajdonosok.ForceUpdateSize();
            }
            catch (Exception ex)
            {
                // Failures are logged with the view's Id and the stack trace instead of escaping
                // the event handler.
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }

        private void VtulajKapcsHaloClicked(object sender, EventArgs e)
        {
            try
            {
                // The tapped label's binding context carries the owner row, and its
                // Szem_kapcs_halo value is handed to the shared company page to load the network.
                VtulajViewModel vvm = (sender as Label).BindingContext as VtulajViewModel;
                CompanyPage.myCompanyPage.LoadKapcsHalo(vvm.Szem_kapcs_halo);
            }
            catch(Exception ex)
            {

            }
        }

        private void QuickReportDetails(object sender, EventArgs e)
        {
            // Sends the "ScrollTo" message with the current company page as sender and the details
            // layout as target, then expands the matching accordion item.
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", QuickReportReszletekLayout);
            accordionItemQuickReportReszletek.IsExpanded = true;
        }

        private void LoadLegalPredecessor(object sender, EventArgs e)
        {
            // A running indicator means a search is already in flight, so repeat taps are ignored.
            if (!LegalPredecessorBusyIndicator.IsRunning)
            {
                LegalPredecessorArrow.IsVisible = false;
                LegalPredecessorBusyIndicator.IsVisible = true;
                LegalPredecessorBusyIndicator.IsRunning = true;
                try
                {

                    string companyId = res.alapadatok.jogelod;
                    // Only ids that parse as a long above 80000000 start a search.
                    if (long.TryParse(companyId, out long idValue) && idValue > 80000000L)
                    {
                        // The search runs on a separate task, and every UI change inside it goes
                        // through Device.BeginInvokeOnMainThread.
                        Task.Factory.StartNew(async () =>
                        {
                            // The id is sent as the name query with maxcount 1 and megszuntcegekis
                            // true; only the exact list of the response is read.
                            ApiResponse<SearchResponse> response = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest() { cegnev = companyId, maxcount = 1, megszuntcegekis = true });
                            System.Net.HttpStatusCode statusCode = response.HttpStatusCode;
                            CegLista resultList = response.Response.exact;
                            bool wasSuccess = response.WasSuccessful;
                            // The arrow and indicator are restored before the result is checked,
                            // so they reset whether or not a match is found.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                LegalPredecessorArrow.IsVisible = true;
                                LegalPredecessorBusyIndicator.IsVisible = false;
                                LegalPredecessorBusyIndicator.IsRunning = false;
                            });
                            if (wasSuccess && resultList != null && resultList.list != null && resultList.list.Count > 0)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    // The new page gets RovidNev when it is non-empty, otherwise
                                    // HosszuNev, plus the seat, the status code cast to short, and
                                    // the searched id.
                                    _ = Navigation.PushAsync(new CompanyPage(_dependencyContainer, resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev, resultList.list[0].Szekhely, (short)resultList.list[0].AllapotKod, companyId));
                                });
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Restores the arrow and indicator when an exception is thrown before the
                    // search task starts.
                    LegalPredecessorArrow.IsVisible = true;
                    LegalPredecessorBusyIndicator.IsVisible = false;
                    LegalPredecessorBusyIndicator.IsRunning = false;
                }
            }
        }

        /// <summary>
        /// Follows the same steps as LoadLegalPredecessor, but reads jogutod and drives the
        /// successor arrow and indicator.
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
                    if (long.TryParse(companyId, out long idValue) && idValue > 80000000L)
                    {
                        Task.Factory.StartNew(async () =>
                        {
                            ApiResponse<SearchResponse> response = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest() { cegnev = companyId, maxcount = 1, megszuntcegekis = true });
                            System.Net.HttpStatusCode statusCode = response.HttpStatusCode;
                            CegLista resultList = response.Response.exact;
                            bool wasSuccess = response.WasSuccessful;
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                LegalSuccessorArrow.IsVisible = true;
                                LegalSuccessorBusyIndicator.IsVisible = false;
                                LegalSuccessorBusyIndicator.IsRunning = false;
                            });
                            if (wasSuccess && resultList != null && resultList.list != null && resultList.list.Count > 0)
                            {                               
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    _ = Navigation.PushAsync(new CompanyPage(_dependencyContainer, resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev, resultList.list[0].Szekhely, (short)resultList.list[0].AllapotKod, companyId));
                                });
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    LegalSuccessorArrow.IsVisible = true;
                    LegalSuccessorBusyIndicator.IsVisible = false;
                    LegalSuccessorBusyIndicator.IsRunning = false;
                }
            }
        }

        private void StabilityDetails(object sender, EventArgs e)
        {
            // Works like QuickReportDetails, scrolling to and expanding the stability details
            // section instead.
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", StabilityReszletekLayout);
            accordionItemStabilityReszletek.IsExpanded = true;
        }
    }
}
