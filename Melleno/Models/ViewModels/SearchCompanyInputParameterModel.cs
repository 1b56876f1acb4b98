/*
 * Holds the values of the company search form. Only the three check boxes announce their changes.
 * The four text fields are plain auto-properties, so setting them in code does not update bound
 * views. DisplaySearchCompanyData is built again on each read and is never announced.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// The detailed company search form, shared by the main search page and the detailed search
    /// page; the three filter boxes bind to it both ways.
    /// </summary>
    public class SearchCompanyInputParameterModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _companyOnlyValidDataCheckBox;
        private bool _companyInAllEconomicFormsCheckBox;
        private bool _companyOnlyWorkingCompaniesCheckBox;

        /// <summary>
        /// These setters raise no PropertyChanged, so a view bound to DisplaySearchCompanyData does
        /// not refresh on its own when they change.
        /// </summary>
        public string CompanyName { get; set; }
        public string CompanyHeadquarters { get; set; }
        public string CompanyTaxNumber { get; set; }
        public string CompanyRegistrationNumber { get; set; }

        public bool CompanyOnlyValidDataCheckBox
        {
            get { return _companyOnlyValidDataCheckBox; }
            set
            {
                _companyOnlyValidDataCheckBox = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CompanyOnlyValidDataCheckBox)));
            }
        }

        public bool CompanyInAllEconomicFormsCheckBox
        {
            get { return _companyInAllEconomicFormsCheckBox; }
            set
            {
                _companyInAllEconomicFormsCheckBox = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CompanyInAllEconomicFormsCheckBox)));
            }
        }

        public bool CompanyOnlyWorkingCompaniesCheckBox
        {
            get { return _companyOnlyWorkingCompaniesCheckBox; }
            set
            {
                _companyOnlyWorkingCompaniesCheckBox = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CompanyOnlyWorkingCompaniesCheckBox)));
            }
        }

        /// <summary>
        /// The filled text fields joined with ", ", e.g. "Alfa Kft, Budapest"; "" when all are
        /// empty.
        /// </summary>
        public string DisplaySearchCompanyData
        {
            get
            {
                var parts = new List<string>();
                // The fields are taken in a fixed order: name, headquarters, tax number,
                // registration number. Null and empty values are skipped, but whitespace-only
                // values are kept.
                foreach (var part in new[] { CompanyName, CompanyHeadquarters, CompanyTaxNumber, CompanyRegistrationNumber })
                {
                    if (!string.IsNullOrEmpty(part))
                    {
                        parts.Add(part);
                    }
                }
                // With CompanyName "Alfa Kft", CompanyTaxNumber "123" and the other two null,
                // parts is ["Alfa Kft", "123"] and the result is "Alfa Kft, 123".
                return string.Join(", ", parts);
            }
        }
    }
}
