/*
 * Holds one purchased product's data and derives the button text, button color and share
 * visibility from it. Setting status raises PropertyChanged only for ButtonText, so bound views
 * refresh that label. Changes to valid or productlist raise no event. ButtonColor reads resources
 * from the running Xamarin.Forms Application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Xamarin.Forms;

namespace Melleno.Models.ApiModels
{
    public class PurchasedProduct : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _status = "pending";

        public int purchaseid { get; set; }
        public string storeid { get; set; }
        public string productname { get; set; }
        public string companyname { get; set; }
        public string date { get; set; }
        public string status
        {
            get { return _status; }
            set
            {
                // A null value is ignored, and an equal value raises no event. _status starts as
                // "pending", so Equals is never called on null.
                if (value != null && !_status.Equals(value))
                {
                    _status = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ButtonText)));
                }
            }
        }
        public bool? valid { get; set; }
        public int productsize { get; set; }
        public string productdisplaysize { get; set; }
        public List<PurchasedProductFile> productlist { get; set; }
        public string ButtonText
        {
            get
            {
                // Any status other than exactly "pending" shows as open, including unknown values.
                if (status == "pending")
                {
                    return Resx.AppResources.PendingCapital;
                }
                else
                {
                    return Resx.AppResources.OpenCapital;
                }
            }
        }
        public Color ButtonColor
        {
            get
            {
                // A null valid counts as valid, so only an explicit false grays the button.
                if (valid == null || valid.Value)
                    return (Color)Application.Current.Resources["NormalButtonBackgroundColor"];
                else
                    return (Color)Application.Current.Resources["GrayColor"];
            }
        }

        public bool IsShareVisible
        {
            get
            {
                // True only when the list holds exactly one file. For example, a count of 2 hides
                // sharing.
                if (productlist != null && productlist.Count > 0 && productlist.Count < 2)
                    return true;
                else
                    return false;
            }
        }
    }
}
