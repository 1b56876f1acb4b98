using System.Globalization;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A person row with the person's company. Only PersonObject and TurnoverYear are written to
    /// PersonHistory.json; everything else is read from them.
    /// </summary>
    public class PersonListModel
    {
        public PersonElement PersonObject { get; set; }

        /// <summary>
        /// The year of the company turnover in the person search answer.
        /// </summary>
        public int? TurnoverYear { get; set; }

        public PersonListModel(PersonElement personObject, int? turnoverYear)
        {
            PersonObject = personObject;
            TurnoverYear = turnoverYear;
        }

        [JsonIgnore]
        public string ID
        {
            get { return PersonObject.ID.ToString(); }
        }

        /// <summary>
        /// The name, followed by "(mother's name: X)" when the mother's name is known.
        /// </summary>
        [JsonIgnore]
        public string NameAndMothersName
        {
            get
            {
                if (PersonObject.NameOfMother != null && PersonObject.NameOfMother != "")
                {
                    return PersonObject.Name + " (" + AppResources.MotherNameShort + ": " + PersonObject.NameOfMother + ")";
                }
                return PersonObject.Name;
            }
        }

        [JsonIgnore]
        public string PersonAddress
        {
            get
            {
                if (PersonObject.Addresses != null && PersonObject.Addresses.Count > 0)
                {
                    return PersonObject.Addresses[0];
                }
                return "";
            }
        }

        [JsonIgnore]
        public string Born
        {
            get { return PersonObject.DateOfBirth; }
        }

        [JsonIgnore]
        public bool ShowCompany
        {
            get { return PersonObject.Company != null; }
        }

        [JsonIgnore]
        public string CompanyName
        {
            get { return PersonObject.Company?.Name; }
        }

        [JsonIgnore]
        public string CompanyAddress
        {
            get
            {
                if (PersonObject.Company?.Addresses != null && PersonObject.Company.Addresses.Count > 0)
                {
                    return PersonObject.Company.Addresses[0];
                }
                return "";
            }
        }

        /// <summary>
        /// "Net income (year): 1 234 567", or without the year when it is not known.
        /// </summary>
        [JsonIgnore]
        public string CompanyIncomeAndYear
        {
            get
            {
                if (PersonObject.Company == null)
                {
                    return "";
                }
                var turnover = PersonObject.Company.Turnover.ToString("C", NumberFormatHelper.GetCurrencyFormat()).Trim();
                if (TurnoverYear.HasValue)
                {
                    return AppResources.NetIncome + " (" + TurnoverYear.Value.ToString(CultureInfo.InvariantCulture) + "): " + turnover;
                }
                return AppResources.NetIncome + ": " + turnover;
            }
        }

        /// <summary>
        /// The person's company has no status here, so it gets the plain company icon.
        /// </summary>
        [JsonIgnore]
        public string Icon
        {
            get { return IconHelper.GetCegMukodikIconByColor(Coloring.alap); }
        }

        [JsonIgnore]
        public Color IconColor
        {
            get { return ColoringHelper.GetColor(Coloring.alap); }
        }
    }
}
