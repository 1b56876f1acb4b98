/*
 * A debug page that shows the current user's login state, rights and a logging preference as
 * checkboxes, and writes every toggle straight back into App.CurrentUser or Preferences. The
 * constructor seeds each box from App.CurrentUser while the init flag is set, then clears it, so
 * the rights handlers change Rights only for later user clicks. Each rights handler adds or
 * removes one Rights value and sets IsPremium from the result. Buttons clear stored person,
 * company and message histories, open the diagram tester and log pages, and send a test error
 * through the shared logger.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Melleno.Views;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestPage : ContentPage
	{
		/// <summary>
		/// Passed on to the history-clearing helpers and to pages opened from here, and supplies
		/// the logger used by the crash test button.
		/// </summary>
		private readonly DependencyContainer _dependencyContainer;
		/// <summary>
		/// True only while the constructor seeds the checkboxes; every rights handler checks it so
		/// state-change events raised during seeding leave Rights and IsPremium untouched.
		/// </summary>
		private bool init = true;
		/// <summary>
		/// Reads App.CurrentUser, so it expects the current user and its Rights collection to exist
		/// already.
		/// </summary>
		public TestPage ( DependencyContainer dependencyContainer )
		{
			_dependencyContainer = dependencyContainer;
			InitializeComponent();
			// Preferences.Get falls back to false when no LogToList value has been stored yet.
			LogToListCheckBox.IsChecked = Preferences.Get( "LogToList", false );
			IsLoggedInCheckBox.IsChecked = App.CurrentUser.IsLoggedIn;
			// Unlike the boxes below, this one is seeded from the SzemelyesKapcsHaloEnabled flag
			// rather than from Rights.Contains.
			SzemelyesKapcsHaloCheckBox.IsChecked = App.CurrentUser.SzemelyesKapcsHaloEnabled;
			CegkivonatCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.CegKivonat );
			CegTortenetCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.CegTortenet );
			CegellenorzoCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.Cegellenorzo );

			KapcsHaloUgyfInfoCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.KapcsHaloUgyfInfo );
			KapcsHaloCimHaloCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.KapcsHaloCimHalo );
			MerlegTarCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.MerlegTar );
			CegelemzesCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.CegElemzes );
			IratjegyzekCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.Iratjegyzek );
			PositiveInformationCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.IdoVonalPoz );
			NegativeInformationCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.IdoVonalNeg );
			OwnerConnectionsCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.IdoVonalTul );
			FinancialDataCheckBox.IsChecked = App.CurrentUser.Rights.Contains( Rights.IdoVonalPenz );




			// Set only after every box is seeded; moving it earlier would let seeding events add
			// or remove rights.
			init = false;
		}
		/// <summary>
		/// Has no init guard, so a seeding event simply writes back the value it was seeded from; a
		/// null IsChecked counts as logged out.
		/// </summary>
		private void IsLoggedInCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( e.IsChecked.GetValueOrDefault() ) {
				App.CurrentUser.IsLoggedIn = true;
			} else {
				App.CurrentUser.IsLoggedIn = false;
			}
		}
		/// <summary>
		/// The rights handlers below all follow this pattern, each for its own Rights value.
		/// </summary>
		private void CegkivonatCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				// GetValueOrDefault maps an indeterminate null state to false, so it is handled
				// like an uncheck and removes the right.
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.CegKivonat );

					// Any single granted right makes the user premium.
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.CegKivonat );
					// IsPremium is cleared only when Rights is left empty. For example, a user
					// holding CegKivonat and MerlegTar who unchecks CegKivonat keeps one right,
					// Count is 1, and IsPremium stays true.
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void CegTortenetCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.CegTortenet );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.CegTortenet );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void CegellenorzoCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.Cegellenorzo );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.Cegellenorzo );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		/// <summary>
		/// Besides the Rights entry, this handler also keeps SzemelyesKapcsHaloEnabled in step,
		/// which is the flag the constructor reads for this box.
		/// </summary>
		private void SzemelyesKapcsHaloCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.SzemelyesKapcsHalo );
					App.CurrentUser.IsPremium = true;
					App.CurrentUser.SzemelyesKapcsHaloEnabled = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.SzemelyesKapcsHalo );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
					// The flag is cleared on every uncheck, whether or not other rights remain.
					App.CurrentUser.SzemelyesKapcsHaloEnabled = false;
				}
			}
		}
		private void KapcsHaloUgyfInfoCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.KapcsHaloUgyfInfo );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.KapcsHaloUgyfInfo );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void MerlegTarCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.MerlegTar );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.MerlegTar );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void KapcsHaloCimHaloCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.KapcsHaloCimHalo );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.KapcsHaloCimHalo );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void CegelemzesCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.CegElemzes );

					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.CegElemzes );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void IratjegyzekCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.Iratjegyzek );

					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.Iratjegyzek );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void PositiveInformationCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.IdoVonalPoz );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.IdoVonalPoz );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void NegativeInformationCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.IdoVonalNeg );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.IdoVonalNeg );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		private void OwnerConnectionsCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.IdoVonalTul );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.IdoVonalTul );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		/// <summary>
		/// Handles the box the constructor seeds from Rights.IdoVonalPenz.
		/// </summary>
		private void FinancialDataClicked ( object sender, StateChangedEventArgs e )
		{
			if ( !init ) {
				if ( e.IsChecked.GetValueOrDefault() ) {
					App.CurrentUser.Rights.Add( Rights.IdoVonalPenz );
					App.CurrentUser.IsPremium = true;
				} else {
					App.CurrentUser.Rights.Remove( Rights.IdoVonalPenz );
					if ( App.CurrentUser.Rights.Count < 1 ) {
						App.CurrentUser.IsPremium = false;
					}
				}
			}
		}
		/// <summary>
		/// Clears the stored person history, then notifies subscribers so the search screen can
		/// hide its history view.
		/// </summary>
		private void DeletePersonHistoryClicked ( object sender, EventArgs e )
		{
			PersonHistory.ClearHistory( _dependencyContainer );
			// SearchPerson.mySearchPerson is used as the sender, so subscribers must filter on
			// that sender type and the HidePersonHistory message; the string argument is empty.
			MessagingCenter.Send( SearchPerson.mySearchPerson, "HidePersonHistory", "" );
		}
		private void DeleteCompanyHistoryClicked ( object sender, EventArgs e )
		{
			CompanyHistory.ClearHistory( _dependencyContainer );
			// Same pattern as the person history button, with MainSearchPage.MyMainSearchPage as
			// sender and the HideCompanyHistory message.
			MessagingCenter.Send( MainSearchPage.MyMainSearchPage, "HideCompanyHistory", "" );
		}
		/// <summary>
		/// Pushes a new DiagramTester built with the same container onto the navigation stack.
		/// </summary>
		private void DiagramTesterClicked ( object sender, EventArgs e )
		{
			Navigation.PushAsync( new DiagramTester( _dependencyContainer ) );
		}
		/// <summary>
		/// Clears read messages through the static MessageHistory helper; it does not use the
		/// container.
		/// </summary>
		private void DeleteReadMessagesClicked ( object sender, EventArgs e )
		{
			MessageHistory.ClearReadMessages();
		}
		private void DeleteOptOutMessagesClicked ( object sender, EventArgs e )
		{
			MessageHistory.ClearOptOutMessages();
		}
		/// <summary>
		/// Writes the setting as soon as the box changes, with a null state stored as false; the
		/// constructor reads it back the next time this page is built.
		/// </summary>
		private void LogToListCheckBoxClicked ( object sender, StateChangedEventArgs e )
		{
			Preferences.Set( "LogToList", e.IsChecked.GetValueOrDefault() );
		}
		private void ShowLogPageClicked ( object sender, EventArgs e )
		{
			Navigation.PushAsync( new LogPage( _dependencyContainer ) );
		}
		/// <summary>
		/// Logs a fixed error message through the container's logger, then awaits one second before
		/// returning.
		/// </summary>
		private async void CrachClicked ( object sender, EventArgs e )
		{
			_dependencyContainer.LoggerClass.LogError( "Test Appcenter error" );
			await Task.Delay( 1000 );
		}
	}
}
