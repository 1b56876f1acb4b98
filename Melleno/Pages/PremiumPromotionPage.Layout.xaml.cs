/*
 * Builds the page in code: a header label whose tap calls Cancel, then a scroll view with the
 * logo, info texts and four entries whose focus events go to page handlers. It also holds a
 * wrapping chip area and a request button. A second block offers login and web links, and it and
 * both its labels start hidden.
 */
namespace Melleno.Pages {
    
    
    public partial class PremiumPromotionPage : global::Xamarin.Forms.ContentPage {
        /// <summary>
        /// Sits beside IosNotPremiumLayout in the same root stack.
        /// </summary>
        private global::Xamarin.Forms.ScrollView PremiumLayout;
        private global::Xamarin.Forms.Image GalralorLogo;
        private global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout NameInputLayout;
        private global::Xamarin.Forms.Entry NameEntry;
        private global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout CompanyNameInputLayout;
        private global::Xamarin.Forms.Entry CompanyNameEntry;
        private global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout EmailInputLayout;
        private global::Xamarin.Forms.Entry EmailEntry;
        private global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout PhoneInputLayout;
        private global::Xamarin.Forms.Entry PhoneEntry;
        private global::Xamarin.Forms.Label NoProductsSelectedNotification;
        /// <summary>
        /// Starts with no children and wraps them from the start edge.
        /// </summary>
        private global::Xamarin.Forms.FlexLayout PremiumProductChipsLayout;
        /// <summary>
        /// Starts invisible, as do both labels below.
        /// </summary>
        private global::Xamarin.Forms.StackLayout IosNotPremiumLayout;
        private global::Xamarin.Forms.Label IosNotPremiumIsNotLoggedIn;
        private global::Xamarin.Forms.Label IosNotPremiumIsLoggedIn;
        /// <summary>
        /// Builds the page in code.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.StaticResourceExtension dbk = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension b = dbk;
            #line 9 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbk, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 9, 14);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dbl = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension e = dbl;
            #line 17 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbl, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 17, 29);
            #line default
            global::Xamarin.Forms.ColumnDefinition dbm = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition i = dbm;
            #line 22 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbm, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 22, 26);
            #line default
            #line 26 "Pages\\PremiumPromotionPage.xaml"
            string dbn = global::Melleno.Resx.AppResources.Cancel;
            #line default
            string l = dbn;
            #line 26 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbn, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 26, 28);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dbo = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension p = dbo;
            #line 27 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbo, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 27, 28);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dbp = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension r = dbp;
            #line 28 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbp, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 28, 28);
            #line default
            global::Xamarin.Forms.TapGestureRecognizer dbq = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.TapGestureRecognizer s = dbq;
            #line 35 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbq, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 35, 30);
            #line default
            global::Xamarin.Forms.Label dbr = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label x = dbr;
            #line 25 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbr, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 25, 22);
            #line default
            global::Xamarin.Forms.Grid dbs = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.Grid y = dbs;
            #line 18 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbs, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 18, 18);
            #line default
            global::Xamarin.Forms.AbsoluteLayout dbt = new global::Xamarin.Forms.AbsoluteLayout();
            global::Xamarin.Forms.AbsoluteLayout @as = dbt;
            #line 17 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbt, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 17, 14);
            #line default
            global::Xamarin.Forms.Image dbu = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.Image by = dbu;
            #line 43 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbu, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 43, 22);
            #line default
            #line 50 "Pages\\PremiumPromotionPage.xaml"
            string dbv = global::Melleno.Resx.AppResources.PremiumPageInfoText1;
            #line default
            string cc = dbv;
            #line 50 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbv, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 50, 32);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dbw = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension ck = dbw;
            #line 51 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbw, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 51, 32);
            #line default
            global::Xamarin.Forms.Label dbx = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label de = dbx;
            #line 50 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbx, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 50, 26);
            #line default
            #line 55 "Pages\\PremiumPromotionPage.xaml"
            string dby = global::Melleno.Resx.AppResources.PremiumPageInfoText2;
            #line default
            string @do = dby;
            #line 55 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dby, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 55, 32);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dbz = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension en = dbz;
            #line 56 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dbz, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 56, 32);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dca = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension es = dca;
            #line 57 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dca, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 57, 32);
            #line default
            global::Xamarin.Forms.Label dcb = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label eu = dcb;
            #line 55 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcb, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 55, 26);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dcc = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension ev = dcc;
            #line 61 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcc, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 61, 32);
            #line default
            #line 66 "Pages\\PremiumPromotionPage.xaml"
            string dcd = global::Melleno.Resx.AppResources.MoreInformation;
            #line default
            string ho = dcd;
            #line 66 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcd, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 66, 71);
            #line default
            global::Xamarin.Forms.Span dce = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span hu = dce;
            #line 66 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dce, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 66, 66);
            #line default
            global::Xamarin.Forms.FormattedString dcf = new global::Xamarin.Forms.FormattedString();
            global::Xamarin.Forms.FormattedString id = dcf;
            #line 65 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcf, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 65, 62);
            #line default
            global::Xamarin.Forms.TapGestureRecognizer dcg = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.TapGestureRecognizer @if = dcg;
            #line 71 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcg, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 71, 34);
            #line default
            global::Xamarin.Forms.Label dch = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label @in = dch;
            #line 61 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dch, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 61, 26);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dci = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension @is = dci;
            #line 83 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dci, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 83, 56);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dcj = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension na = dcj;
            #line 85 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcj, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 85, 36);
            #line default
            #line 88 "Pages\\PremiumPromotionPage.xaml"
            string dck = global::Melleno.Resx.AppResources.PersonName;
            #line default
            string ok = dck;
            #line 88 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dck, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 88, 36);
            #line default
            global::Xamarin.Forms.Entry dcl = new global::Xamarin.Forms.Entry();
            global::Xamarin.Forms.Entry on = dcl;
            #line 84 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcl, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 84, 30);
            #line default
            global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout dcm = new global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout();
            global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout @or = dcm;
            #line 82 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcm, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 82, 26);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dcn = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension os = dcn;
            #line 93 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcn, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 93, 56);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dco = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension ps = dco;
            #line 95 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dco, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 95, 36);
            #line default
            #line 98 "Pages\\PremiumPromotionPage.xaml"
            string dcp = global::Melleno.Resx.AppResources.CompanyName;
            #line default
            string vt = dcp;
            #line 98 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcp, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 98, 36);
            #line default
            global::Xamarin.Forms.Entry dcq = new global::Xamarin.Forms.Entry();
            global::Xamarin.Forms.Entry @add = dcq;
            #line 94 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcq, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 94, 30);
            #line default
            global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout dcr = new global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout();
            global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout @and = dcr;
            #line 92 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcr, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 92, 26);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dcs = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension api = dcs;
            #line 103 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcs, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 103, 56);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dct = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension arg = dct;
            #line 105 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dct, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 105, 36);
            #line default
            #line 108 "Pages\\PremiumPromotionPage.xaml"
            string dcu = global::Melleno.Resx.AppResources.EmailAddress;
            #line default
            string bef = dcu;
            #line 108 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcu, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 108, 36);
            #line default
            global::Xamarin.Forms.Entry dcv = new global::Xamarin.Forms.Entry();
            global::Xamarin.Forms.Entry cid = dcv;
            #line 104 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcv, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 104, 30);
            #line default
            global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout dcw = new global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout();
            global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout cim = dcw;
            #line 102 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcw, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 102, 26);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dcx = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cwa = dcx;
            #line 113 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcx, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 113, 56);
            #line default
            #line 115 "Pages\\PremiumPromotionPage.xaml"
            string dcy = global::Melleno.Resx.AppResources.PhoneSmallLetters;
            #line default
            string cwb = dcy;
            #line 115 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcy, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 115, 36);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dcz = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cwc = dcz;
            #line 116 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dcz, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 116, 36);
            #line default
            global::Xamarin.Forms.Entry dda = new global::Xamarin.Forms.Entry();
            global::Xamarin.Forms.Entry cwd = dda;
            #line 114 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dda, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 114, 30);
            #line default
            global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout ddb = new global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout();
            global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout cwe = ddb;
            #line 112 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddb, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 112, 26);
            #line default
            global::Xamarin.Forms.StackLayout ddc = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout cwf = ddc;
            #line 49 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddc, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 49, 22);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension ddd = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cwg = ddd;
            #line 125 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddd, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 125, 34);
            #line default
            global::Xamarin.Forms.TapGestureRecognizer dde = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.TapGestureRecognizer cwh = dde;
            #line 129 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dde, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 129, 34);
            #line default
            #line 131 "Pages\\PremiumPromotionPage.xaml"
            string ddf = global::Melleno.Resx.AppResources.SelectProducts;
            #line default
            string cwi = ddf;
            #line 131 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddf, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 131, 36);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension ddg = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cwj = ddg;
            #line 132 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddg, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 132, 36);
            #line default
            global::Xamarin.Forms.Label ddh = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label cwk = ddh;
            #line 131 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddh, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 131, 30);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension ddi = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cwl = ddi;
            #line 135 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddi, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 135, 28);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension ddj = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cwm = ddj;
            #line 137 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddj, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 137, 28);
            #line default
            global::Xamarin.Forms.Label ddk = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label cwn = ddk;
            #line 134 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddk, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 134, 30);
            #line default
            global::Xamarin.Forms.StackLayout ddl = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout cwo = ddl;
            #line 127 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddl, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 127, 26);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension ddm = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cwp = ddm;
            #line 144 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddm, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 144, 86);
            #line default
            global::Xamarin.Forms.BoxView ddn = new global::Xamarin.Forms.BoxView();
            global::Xamarin.Forms.BoxView cwq = ddn;
            #line 144 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddn, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 144, 26);
            #line default
            #line 146 "Pages\\PremiumPromotionPage.xaml"
            string ddo = global::Melleno.Resx.AppResources.SelectedProducts;
            #line default
            string cwr = ddo;
            #line 146 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddo, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 146, 32);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension ddp = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cws = ddp;
            #line 147 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddp, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 147, 24);
            #line default
            global::Xamarin.Forms.Label ddq = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label cwt = ddq;
            #line 146 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddq, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 146, 26);
            #line default
            #line 150 "Pages\\PremiumPromotionPage.xaml"
            string ddr = global::Melleno.Resx.AppResources.SelectProductsToRequestAQuote;
            #line default
            string cwu = ddr;
            #line 150 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddr, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 150, 32);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dds = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cwv = dds;
            #line 151 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dds, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 151, 32);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension ddt = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cww = ddt;
            #line 152 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddt, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 152, 32);
            #line default
            global::Xamarin.Forms.Label ddu = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label cwx = ddu;
            #line 149 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddu, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 149, 26);
            #line default
            global::Xamarin.Forms.FlexLayout ddv = new global::Xamarin.Forms.FlexLayout();
            global::Xamarin.Forms.FlexLayout cwy = ddv;
            #line 154 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddv, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 154, 26);
            #line default
            #line 161 "Pages\\PremiumPromotionPage.xaml"
            string ddw = global::Melleno.Resx.AppResources.RequestForCapital;
            #line default
            string cwz = ddw;
            #line 161 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddw, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 161, 33);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension ddx = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cxa = ddx;
            #line 162 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddx, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 162, 25);
            #line default
            global::Xamarin.Forms.Button ddy = new global::Xamarin.Forms.Button();
            global::Xamarin.Forms.Button cxb = ddy;
            #line 161 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddy, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 161, 26);
            #line default
            global::Xamarin.Forms.StackLayout ddz = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout cxc = ddz;
            #line 125 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ddz, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 125, 22);
            #line default
            global::Xamarin.Forms.StackLayout dea = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout cxd = dea;
            #line 42 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dea, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 42, 18);
            #line default
            global::Xamarin.Forms.ScrollView deb = new global::Xamarin.Forms.ScrollView();
            global::Xamarin.Forms.ScrollView cxe = deb;
            #line 41 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(deb, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 41, 14);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dec = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cxf = dec;
            #line 175 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dec, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 175, 21);
            #line default
            #line 176 "Pages\\PremiumPromotionPage.xaml"
            string ded = global::Melleno.Resx.AppResources.DearCustomer;
            #line default
            string cxg = ded;
            #line 176 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(ded, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 176, 21);
            #line default
            global::Xamarin.Forms.Label dee = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label cxh = dee;
            #line 171 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dee, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 171, 18);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension def = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cxi = def;
            #line 181 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(def, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 181, 21);
            #line default
            #line 186 "Pages\\PremiumPromotionPage.xaml"
            string deg = global::Melleno.Resx.AppResources.PremiumPromotionIosText1;
            #line default
            string cxj = deg;
            #line 186 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(deg, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 186, 35);
            #line default
            global::Xamarin.Forms.Span deh = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cxk = deh;
            #line 186 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(deh, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 186, 30);
            #line default
            global::Xamarin.Forms.Span dei = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cxl = dei;
            #line 187 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dei, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 187, 30);
            #line default
            #line 188 "Pages\\PremiumPromotionPage.xaml"
            string dej = global::Melleno.Resx.AppResources.PremiumPromotionIosTextLogin;
            #line default
            string cxm = dej;
            #line 188 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dej, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 188, 35);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dek = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cxn = dek;
            #line 189 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dek, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 189, 39);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension del = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cxo = del;
            #line 191 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(del, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 191, 53);
            #line default
            global::Xamarin.Forms.TapGestureRecognizer dem = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.TapGestureRecognizer cxp = dem;
            #line 193 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dem, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 193, 38);
            #line default
            global::Xamarin.Forms.Span den = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cxq = den;
            #line 188 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(den, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 188, 30);
            #line default
            global::Xamarin.Forms.Span deo = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cxr = deo;
            #line 196 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(deo, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 196, 30);
            #line default
            #line 197 "Pages\\PremiumPromotionPage.xaml"
            string dep = global::Melleno.Resx.AppResources.PremiumPromotionIosText3;
            #line default
            string cxs = dep;
            #line 197 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dep, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 197, 35);
            #line default
            global::Xamarin.Forms.Span deq = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cxt = deq;
            #line 197 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(deq, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 197, 30);
            #line default
            global::Xamarin.Forms.Span der = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cxu = der;
            #line 198 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(der, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 198, 30);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension des = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cxv = des;
            #line 200 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(des, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 200, 39);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension det = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cxw = det;
            #line 202 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(det, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 202, 53);
            #line default
            global::Xamarin.Forms.TapGestureRecognizer deu = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.TapGestureRecognizer cxx = deu;
            #line 204 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(deu, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 204, 38);
            #line default
            global::Xamarin.Forms.Span dev = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cxy = dev;
            #line 199 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dev, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 199, 30);
            #line default
            global::Xamarin.Forms.FormattedString dew = new global::Xamarin.Forms.FormattedString();
            global::Xamarin.Forms.FormattedString cxz = dew;
            #line 185 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dew, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 185, 26);
            #line default
            global::Xamarin.Forms.Label dex = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label cya = dex;
            #line 178 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dex, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 178, 18);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dey = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cyb = dey;
            #line 213 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dey, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 213, 21);
            #line default
            #line 218 "Pages\\PremiumPromotionPage.xaml"
            string dez = global::Melleno.Resx.AppResources.PremiumPromotionIosText3;
            #line default
            string cyc = dez;
            #line 218 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dez, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 218, 35);
            #line default
            global::Xamarin.Forms.Span dfa = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cyd = dfa;
            #line 218 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfa, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 218, 30);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dfb = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cye = dfb;
            #line 220 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfb, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 220, 39);
            #line default
            global::Xamarin.Forms.Xaml.StaticResourceExtension dfc = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
            global::Xamarin.Forms.Xaml.StaticResourceExtension cyf = dfc;
            #line 222 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfc, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 222, 53);
            #line default
            global::Xamarin.Forms.TapGestureRecognizer dfd = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.TapGestureRecognizer cyg = dfd;
            #line 224 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfd, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 224, 38);
            #line default
            global::Xamarin.Forms.Span dfe = new global::Xamarin.Forms.Span();
            global::Xamarin.Forms.Span cyh = dfe;
            #line 219 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfe, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 219, 30);
            #line default
            global::Xamarin.Forms.FormattedString dff = new global::Xamarin.Forms.FormattedString();
            global::Xamarin.Forms.FormattedString cyi = dff;
            #line 217 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dff, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 217, 26);
            #line default
            global::Xamarin.Forms.Label dfg = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label cyj = dfg;
            #line 210 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfg, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 210, 18);
            #line default
            global::Xamarin.Forms.StackLayout dfh = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout cyk = dfh;
            #line 170 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfh, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 170, 14);
            #line default
            global::Xamarin.Forms.StackLayout dfi = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout cyl = dfi;
            #line 15 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfi, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 15, 10);
            #line default
            global::Melleno.Pages.PremiumPromotionPage dfj = this;
            global::Melleno.Pages.PremiumPromotionPage cym = dfj;
            #line 2 "Pages\\PremiumPromotionPage.xaml"
            global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(dfj, new global::System.Uri(@"Pages\PremiumPromotionPage.xaml" + ";assembly=" + @"Melleno", global::System.UriKind.Relative), 2, 2);
            #line default
            global::Xamarin.Forms.Internals.INameScope dfk = global::Xamarin.Forms.Internals.NameScope.GetNameScope(cym);
            if ((dfk == null)) {
                dfk = new global::Xamarin.Forms.Internals.NameScope();
            }
            global::Xamarin.Forms.Internals.INameScope cyn = dfk;
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(cym, cyn);
            cyn.RegisterName("PremiumLayout", cxe);
            if ((cxe.StyleId == null)) {
                cxe.StyleId = "PremiumLayout";
            }
            cyn.RegisterName("GalralorLogo", by);
            if ((by.StyleId == null)) {
                by.StyleId = "GalralorLogo";
            }
            cyn.RegisterName("NameInputLayout", @or);
            if ((@or.StyleId == null)) {
                @or.StyleId = "NameInputLayout";
            }
            cyn.RegisterName("NameEntry", on);
            if ((on.StyleId == null)) {
                on.StyleId = "NameEntry";
            }
            cyn.RegisterName("CompanyNameInputLayout", @and);
            if ((@and.StyleId == null)) {
                @and.StyleId = "CompanyNameInputLayout";
            }
            cyn.RegisterName("CompanyNameEntry", @add);
            if ((@add.StyleId == null)) {
                @add.StyleId = "CompanyNameEntry";
            }
            cyn.RegisterName("EmailInputLayout", cim);
            if ((cim.StyleId == null)) {
                cim.StyleId = "EmailInputLayout";
            }
            cyn.RegisterName("EmailEntry", cid);
            if ((cid.StyleId == null)) {
                cid.StyleId = "EmailEntry";
            }
            cyn.RegisterName("PhoneInputLayout", cwe);
            if ((cwe.StyleId == null)) {
                cwe.StyleId = "PhoneInputLayout";
            }
            cyn.RegisterName("PhoneEntry", cwd);
            if ((cwd.StyleId == null)) {
                cwd.StyleId = "PhoneEntry";
            }
            cyn.RegisterName("NoProductsSelectedNotification", cwx);
            if ((cwx.StyleId == null)) {
                cwx.StyleId = "NoProductsSelectedNotification";
            }
            cyn.RegisterName("PremiumProductChipsLayout", cwy);
            if ((cwy.StyleId == null)) {
                cwy.StyleId = "PremiumProductChipsLayout";
            }
            cyn.RegisterName("IosNotPremiumLayout", cyk);
            if ((cyk.StyleId == null)) {
                cyk.StyleId = "IosNotPremiumLayout";
            }
            cyn.RegisterName("IosNotPremiumIsNotLoggedIn", cya);
            if ((cya.StyleId == null)) {
                cya.StyleId = "IosNotPremiumIsNotLoggedIn";
            }
            cyn.RegisterName("IosNotPremiumIsLoggedIn", cyj);
            if ((cyj.StyleId == null)) {
                cyj.StyleId = "IosNotPremiumIsLoggedIn";
            }
            this.PremiumLayout = cxe;
            this.GalralorLogo = by;
            this.NameInputLayout = @or;
            this.NameEntry = on;
            this.CompanyNameInputLayout = @and;
            this.CompanyNameEntry = @add;
            this.EmailInputLayout = cim;
            this.EmailEntry = cid;
            this.PhoneInputLayout = cwe;
            this.PhoneEntry = cwd;
            this.NoProductsSelectedNotification = cwx;
            this.PremiumProductChipsLayout = cwy;
            this.IosNotPremiumLayout = cyk;
            this.IosNotPremiumIsNotLoggedIn = cya;
            this.IosNotPremiumIsLoggedIn = cyj;
            cym.SetValue(global::Xamarin.Forms.NavigationPage.HasNavigationBarProperty, false);
            b.Key = "PageBackgroundColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dfl = b;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dfm = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dfn = dfm;
            global::System.Type dfo = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dfp = new object[1 - 1 + 1];
            dfp[0] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dfq = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dfp, global::Xamarin.Forms.VisualElement.BackgroundColorProperty, cyn);
            object cyo = dfq;
            dfn.Add(dfo, dfq);
            global::System.Type dfs = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dfm.Add(dfs, cyo);
            global::System.Type dft = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dfu = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dfu.Add("", "http://xamarin.com/schemas/2014/forms");
            dfu.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dfu.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dfu.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dfu.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dfu.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dfu.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dfm.Add(dft, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dfu, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dfm.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(9, 14)));
            object cyp = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dfl)).ProvideValue(dfm);
            cym.BackgroundColor = ((global::Xamarin.Forms.Color)(cyp));
            cym.SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            e.Key = "HeaderAbsoluteLayoutStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dfv = e;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dfw = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dfx = dfw;
            global::System.Type dfy = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dfz = new object[3 - 1 + 1];
            dfz[0] = @as;
            dfz[1] = cyl;
            dfz[2] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dga = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dfz, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object cyq = dga;
            dfx.Add(dfy, dga);
            global::System.Type dgb = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dfw.Add(dgb, cyq);
            global::System.Type dgc = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dgd = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dgd.Add("", "http://xamarin.com/schemas/2014/forms");
            dgd.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dgd.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dgd.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dgd.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dgd.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dgd.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dfw.Add(dgc, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dgd, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dfw.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(17, 29)));
            object cyr = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dfv)).ProvideValue(dfw);
            @as.Style = (global::Xamarin.Forms.Style)(cyr);
            @as.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
            y.SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new global::Xamarin.Forms.Rectangle(0, 1, 1, 0.8));
            y.SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, global::Xamarin.Forms.AbsoluteLayoutFlags.All);
            y.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            i.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
            y.ColumnDefinitions.Add(i);
            x.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            x.SetValue(global::Xamarin.Forms.Label.TextProperty, l);
            p.Key = "LabelNormalStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dhb = p;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dhc = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dhd = dhc;
            global::System.Type dhe = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dhf = new object[5 - 1 + 1];
            dhf[0] = x;
            dhf[1] = y;
            dhf[2] = @as;
            dhf[3] = cyl;
            dhf[4] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dhg = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dhf, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object cys = dhg;
            dhd.Add(dhe, dhg);
            global::System.Type dhh = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dhc.Add(dhh, cys);
            global::System.Type dhi = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dhj = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dhj.Add("", "http://xamarin.com/schemas/2014/forms");
            dhj.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dhj.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dhj.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dhj.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dhj.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dhj.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dhc.Add(dhi, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dhj, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dhc.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(27, 28)));
            object cyt = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dhb)).ProvideValue(dhc);
            x.Style = (global::Xamarin.Forms.Style)(cyt);
            r.Key = "ListViewDetailTextColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dhk = r;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dhl = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dhm = dhl;
            global::System.Type dhn = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dho = new object[5 - 1 + 1];
            dho[0] = x;
            dho[1] = y;
            dho[2] = @as;
            dho[3] = cyl;
            dho[4] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dhp = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dho, global::Xamarin.Forms.Label.TextColorProperty, cyn);
            object cyu = dhp;
            dhm.Add(dhn, dhp);
            global::System.Type dhq = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dhl.Add(dhq, cyu);
            global::System.Type dhr = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dhs = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dhs.Add("", "http://xamarin.com/schemas/2014/forms");
            dhs.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dhs.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dhs.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dhs.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dhs.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dhs.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dhl.Add(dhr, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dhs, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dhl.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(28, 28)));
            object cyv = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dhk)).ProvideValue(dhl);
            x.TextColor = ((global::Xamarin.Forms.Color)(cyv));
            global::Xamarin.Forms.Label dht = x;
            global::Xamarin.Forms.BindableProperty dhu = global::Xamarin.Forms.Label.FontSizeProperty;
            global::Xamarin.Forms.FontSizeConverter dhv = new global::Xamarin.Forms.FontSizeConverter();
            string dhw = "15";
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dhx = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dhy = dhx;
            global::System.Type dhz = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dia = new object[5 - 1 + 1];
            dia[0] = x;
            dia[1] = y;
            dia[2] = @as;
            dia[3] = cyl;
            dia[4] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dib = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dia, global::Xamarin.Forms.Label.FontSizeProperty, cyn);
            object cyw = dib;
            dhy.Add(dhz, dib);
            global::System.Type dic = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dhx.Add(dic, cyw);
            global::System.Type did = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver die = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            die.Add("", "http://xamarin.com/schemas/2014/forms");
            die.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            die.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            die.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            die.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            die.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            die.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dhx.Add(did, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(die, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dhx.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(29, 28)));
            x.SetValue(dhu, ((global::Xamarin.Forms.IExtendedTypeConverter)(dhv)).ConvertFromInvariantString(dhw, dhx));
            x.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            x.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"));
            x.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
            x.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10, 0, 0, 0));
            s.Tapped += new global::System.EventHandler(cym.Cancel);
            x.GestureRecognizers.Add(s);
            y.Children.Add(x);
            @as.Children.Add(y);
            cyl.Children.Add(@as);
            cxd.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 0d);
            by.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
            by.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 200d);
            by.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 80d);
            by.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            cxd.Children.Add(by);
            cwf.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(20, 0, 20, 10));
            cwf.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            de.SetValue(global::Xamarin.Forms.Label.TextProperty, cc);
            ck.Key = "LabelPageHeadingStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dii = ck;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dij = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dik = dij;
            global::System.Type dil = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dim = new object[6 - 1 + 1];
            dim[0] = de;
            dim[1] = cwf;
            dim[2] = cxd;
            dim[3] = cxe;
            dim[4] = cyl;
            dim[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider din = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dim, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object cyx = din;
            dik.Add(dil, din);
            global::System.Type dio = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dij.Add(dio, cyx);
            global::System.Type dip = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver diq = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            diq.Add("", "http://xamarin.com/schemas/2014/forms");
            diq.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            diq.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            diq.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            diq.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            diq.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            diq.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dij.Add(dip, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(diq, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dij.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(51, 32)));
            object cyy = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dii)).ProvideValue(dij);
            de.Style = (global::Xamarin.Forms.Style)(cyy);
            de.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            de.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 20, 0, 20));
            cwf.Children.Add(de);
            eu.SetValue(global::Xamarin.Forms.Label.TextProperty, @do);
            en.Key = "LabelNormalStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dir = en;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dis = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dit = dis;
            global::System.Type diu = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] div = new object[6 - 1 + 1];
            div[0] = eu;
            div[1] = cwf;
            div[2] = cxd;
            div[3] = cxe;
            div[4] = cyl;
            div[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider diw = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(div, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object cyz = diw;
            dit.Add(diu, diw);
            global::System.Type dix = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dis.Add(dix, cyz);
            global::System.Type diy = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver diz = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            diz.Add("", "http://xamarin.com/schemas/2014/forms");
            diz.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            diz.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            diz.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            diz.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            diz.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            diz.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dis.Add(diy, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(diz, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dis.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(56, 32)));
            object cza = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dir)).ProvideValue(dis);
            eu.Style = (global::Xamarin.Forms.Style)(cza);
            es.Key = "NormalButtonBackgroundColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dge = es;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dgf = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dgg = dgf;
            global::System.Type dgh = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dgi = new object[6 - 1 + 1];
            dgi[0] = eu;
            dgi[1] = cwf;
            dgi[2] = cxd;
            dgi[3] = cxe;
            dgi[4] = cyl;
            dgi[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dgj = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dgi, global::Xamarin.Forms.Label.TextColorProperty, cyn);
            object czb = dgj;
            dgg.Add(dgh, dgj);
            global::System.Type dgk = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dgf.Add(dgk, czb);
            global::System.Type dgl = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dgm = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dgm.Add("", "http://xamarin.com/schemas/2014/forms");
            dgm.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dgm.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dgm.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dgm.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dgm.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dgm.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dgf.Add(dgl, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dgm, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dgf.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(57, 32)));
            object czc = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dge)).ProvideValue(dgf);
            eu.TextColor = ((global::Xamarin.Forms.Color)(czc));
            eu.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            eu.SetValue(global::Xamarin.Forms.Label.LineHeightProperty, 1.25d);
            cwf.Children.Add(eu);
            ev.Key = "LabelNormalStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dgn = ev;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dgo = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dgp = dgo;
            global::System.Type dgq = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dgr = new object[6 - 1 + 1];
            dgr[0] = @in;
            dgr[1] = cwf;
            dgr[2] = cxd;
            dgr[3] = cxe;
            dgr[4] = cyl;
            dgr[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dgs = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dgr, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czd = dgs;
            dgp.Add(dgq, dgs);
            global::System.Type dgt = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dgo.Add(dgt, czd);
            global::System.Type dgu = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dgv = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dgv.Add("", "http://xamarin.com/schemas/2014/forms");
            dgv.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dgv.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dgv.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dgv.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dgv.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dgv.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dgo.Add(dgu, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dgv, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dgo.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(61, 32)));
            object cze = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dgn)).ProvideValue(dgo);
            @in.Style = (global::Xamarin.Forms.Style)(cze);
            @in.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            @in.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 10, 0, 10));
            hu.SetValue(global::Xamarin.Forms.Span.TextProperty, ho);
            hu.SetValue(global::Xamarin.Forms.Span.TextDecorationsProperty, new global::Xamarin.Forms.TextDecorationConverter().ConvertFromInvariantString("Underline"));
            id.Spans.Add(hu);
            @in.SetValue(global::Xamarin.Forms.Label.FormattedTextProperty, id);
            @if.Tapped += new global::System.EventHandler(cym.MoreInformationClicked);
            @in.GestureRecognizers.Add(@if);
            cwf.Children.Add(@in);
            @is.Key = "SfTextInputLayoutStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dgw = @is;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dgx = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dgy = dgx;
            global::System.Type dgz = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dha = new object[6 - 1 + 1];
            dha[0] = @or;
            dha[1] = cwf;
            dha[2] = cxd;
            dha[3] = cxe;
            dha[4] = cyl;
            dha[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dtn = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dha, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czf = dtn;
            dgy.Add(dgz, dtn);
            global::System.Type dto = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dgx.Add(dto, czf);
            global::System.Type dja = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver djb = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            djb.Add("", "http://xamarin.com/schemas/2014/forms");
            djb.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            djb.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            djb.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            djb.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            djb.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            djb.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dgx.Add(dja, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(djb, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dgx.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(83, 56)));
            object czg = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dgw)).ProvideValue(dgx);
            @or.Style = (global::Xamarin.Forms.Style)(czg);
            na.Key = "InputEntryStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension djc = na;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider djd = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dje = djd;
            global::System.Type djf = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] djg = new object[7 - 1 + 1];
            djg[0] = on;
            djg[1] = @or;
            djg[2] = cwf;
            djg[3] = cxd;
            djg[4] = cxe;
            djg[5] = cyl;
            djg[6] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider djh = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(djg, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czh = djh;
            dje.Add(djf, djh);
            global::System.Type dji = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            djd.Add(dji, czh);
            global::System.Type djj = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver djk = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            djk.Add("", "http://xamarin.com/schemas/2014/forms");
            djk.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            djk.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            djk.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            djk.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            djk.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            djk.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            djd.Add(djj, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(djk, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            djd.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(85, 36)));
            object czi = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(djc)).ProvideValue(djd);
            on.Style = (global::Xamarin.Forms.Style)(czi);
            on.Focused += new global::System.EventHandler<global::Xamarin.Forms.FocusEventArgs>(cym.Name_OnFocused);
            on.Unfocused += new global::System.EventHandler<global::Xamarin.Forms.FocusEventArgs>(cym.Name_UnFocused);
            on.SetValue(global::Xamarin.Forms.Entry.PlaceholderProperty, ok);
            on.SetValue(global::Xamarin.Forms.Entry.ClearButtonVisibilityProperty, global::Xamarin.Forms.ClearButtonVisibility.WhileEditing);
            on.SetValue(global::Xamarin.Forms.InputView.KeyboardProperty, new global::Xamarin.Forms.KeyboardTypeConverter().ConvertFromInvariantString("Default"));
            @or.SetValue(global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout.InputViewProperty, on);
            cwf.Children.Add(@or);
            os.Key = "SfTextInputLayoutStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension djl = os;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider djm = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider djn = djm;
            global::System.Type djo = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] djp = new object[6 - 1 + 1];
            djp[0] = @and;
            djp[1] = cwf;
            djp[2] = cxd;
            djp[3] = cxe;
            djp[4] = cyl;
            djp[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider djq = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(djp, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czj = djq;
            djn.Add(djo, djq);
            global::System.Type djr = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            djm.Add(djr, czj);
            global::System.Type djs = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver djt = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            djt.Add("", "http://xamarin.com/schemas/2014/forms");
            djt.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            djt.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            djt.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            djt.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            djt.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            djt.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            djm.Add(djs, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(djt, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            djm.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(93, 56)));
            object czk = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(djl)).ProvideValue(djm);
            @and.Style = (global::Xamarin.Forms.Style)(czk);
            ps.Key = "InputEntryStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dju = ps;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider djv = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider djw = djv;
            global::System.Type djx = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] djy = new object[7 - 1 + 1];
            djy[0] = @add;
            djy[1] = @and;
            djy[2] = cwf;
            djy[3] = cxd;
            djy[4] = cxe;
            djy[5] = cyl;
            djy[6] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider djz = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(djy, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czl = djz;
            djw.Add(djx, djz);
            global::System.Type dka = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            djv.Add(dka, czl);
            global::System.Type dkb = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dkc = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dkc.Add("", "http://xamarin.com/schemas/2014/forms");
            dkc.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dkc.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dkc.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dkc.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dkc.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dkc.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            djv.Add(dkb, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dkc, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            djv.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(95, 36)));
            object czm = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dju)).ProvideValue(djv);
            @add.Style = (global::Xamarin.Forms.Style)(czm);
            @add.Focused += new global::System.EventHandler<global::Xamarin.Forms.FocusEventArgs>(cym.CompanyName_OnFocused);
            @add.Unfocused += new global::System.EventHandler<global::Xamarin.Forms.FocusEventArgs>(cym.CompanyName_UnFocused);
            @add.SetValue(global::Xamarin.Forms.Entry.PlaceholderProperty, vt);
            @add.SetValue(global::Xamarin.Forms.Entry.ClearButtonVisibilityProperty, global::Xamarin.Forms.ClearButtonVisibility.WhileEditing);
            @add.SetValue(global::Xamarin.Forms.InputView.KeyboardProperty, new global::Xamarin.Forms.KeyboardTypeConverter().ConvertFromInvariantString("Default"));
            @and.SetValue(global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout.InputViewProperty, @add);
            cwf.Children.Add(@and);
            api.Key = "SfTextInputLayoutStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dkd = api;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dke = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dkf = dke;
            global::System.Type dkg = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dkh = new object[6 - 1 + 1];
            dkh[0] = cim;
            dkh[1] = cwf;
            dkh[2] = cxd;
            dkh[3] = cxe;
            dkh[4] = cyl;
            dkh[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dki = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dkh, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czn = dki;
            dkf.Add(dkg, dki);
            global::System.Type dkj = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dke.Add(dkj, czn);
            global::System.Type dkk = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dkl = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dkl.Add("", "http://xamarin.com/schemas/2014/forms");
            dkl.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dkl.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dkl.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dkl.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dkl.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dkl.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dke.Add(dkk, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dkl, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dke.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(103, 56)));
            object czo = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dkd)).ProvideValue(dke);
            cim.Style = (global::Xamarin.Forms.Style)(czo);
            arg.Key = "InputEntryStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dkm = arg;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dkn = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dko = dkn;
            global::System.Type dkp = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dkq = new object[7 - 1 + 1];
            dkq[0] = cid;
            dkq[1] = cim;
            dkq[2] = cwf;
            dkq[3] = cxd;
            dkq[4] = cxe;
            dkq[5] = cyl;
            dkq[6] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dkr = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dkq, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czp = dkr;
            dko.Add(dkp, dkr);
            global::System.Type dks = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dkn.Add(dks, czp);
            global::System.Type dkt = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dku = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dku.Add("", "http://xamarin.com/schemas/2014/forms");
            dku.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dku.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dku.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dku.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dku.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dku.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dkn.Add(dkt, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dku, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dkn.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(105, 36)));
            object czq = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dkm)).ProvideValue(dko);
            cid.Style = (global::Xamarin.Forms.Style)(czq);
            cid.Focused += new global::System.EventHandler<global::Xamarin.Forms.FocusEventArgs>(cym.Email_OnFocused);
            cid.Unfocused += new global::System.EventHandler<global::Xamarin.Forms.FocusEventArgs>(cym.Email_UnFocused);
            cid.SetValue(global::Xamarin.Forms.Entry.PlaceholderProperty, bef);
            cid.SetValue(global::Xamarin.Forms.Entry.ClearButtonVisibilityProperty, global::Xamarin.Forms.ClearButtonVisibility.WhileEditing);
            cid.SetValue(global::Xamarin.Forms.InputView.KeyboardProperty, new global::Xamarin.Forms.KeyboardTypeConverter().ConvertFromInvariantString("Email"));
            cim.SetValue(global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout.InputViewProperty, cid);
            cwf.Children.Add(cim);
            cwa.Key = "SfTextInputLayoutStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dkv = cwa;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dkw = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dkx = dkw;
            global::System.Type dky = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dkz = new object[6 - 1 + 1];
            dkz[0] = cwe;
            dkz[1] = cwf;
            dkz[2] = cxd;
            dkz[3] = cxe;
            dkz[4] = cyl;
            dkz[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dla = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dkz, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czr = dla;
            dkx.Add(dky, dla);
            global::System.Type dlb = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dkw.Add(dlb, czr);
            global::System.Type dlc = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dld = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dld.Add("", "http://xamarin.com/schemas/2014/forms");
            dld.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dld.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dld.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dld.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dld.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dld.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dkw.Add(dlc, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dld, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dkw.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(113, 56)));
            object czs = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dkv)).ProvideValue(dkw);
            cwe.Style = (global::Xamarin.Forms.Style)(czs);
            cwd.SetValue(global::Xamarin.Forms.Entry.PlaceholderProperty, cwb);
            cwc.Key = "InputEntryStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dle = cwc;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dlf = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dlg = dlf;
            global::System.Type dlh = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dli = new object[7 - 1 + 1];
            dli[0] = cwd;
            dli[1] = cwe;
            dli[2] = cwf;
            dli[3] = cxd;
            dli[4] = cxe;
            dli[5] = cyl;
            dli[6] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dlj = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dli, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czt = dlj;
            dlg.Add(dlh, dlj);
            global::System.Type dlk = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dlf.Add(dlk, czt);
            global::System.Type dll = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dlm = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dlm.Add("", "http://xamarin.com/schemas/2014/forms");
            dlm.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dlm.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dlm.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dlm.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dlm.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dlm.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dlf.Add(dll, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dlm, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dlf.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(116, 36)));
            object czu = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dle)).ProvideValue(dlg);
            cwd.Style = (global::Xamarin.Forms.Style)(czu);
            cwd.Focused += new global::System.EventHandler<global::Xamarin.Forms.FocusEventArgs>(cym.Phone_OnFocused);
            cwd.Unfocused += new global::System.EventHandler<global::Xamarin.Forms.FocusEventArgs>(cym.Phone_UnFocused);
            cwd.SetValue(global::Xamarin.Forms.Entry.ClearButtonVisibilityProperty, global::Xamarin.Forms.ClearButtonVisibility.WhileEditing);
            cwd.SetValue(global::Xamarin.Forms.InputView.KeyboardProperty, new global::Xamarin.Forms.KeyboardTypeConverter().ConvertFromInvariantString("Telephone"));
            cwe.SetValue(global::Syncfusion.XForms.TextInputLayout.SfTextInputLayout.InputViewProperty, cwd);
            cwf.Children.Add(cwe);
            cxd.Children.Add(cwf);
            cwg.Key = "HeaderBackgroundColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dlo = cwg;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dlp = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dlq = dlp;
            global::System.Type dlr = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dls = new object[5 - 1 + 1];
            dls[0] = cxc;
            dls[1] = cxd;
            dls[2] = cxe;
            dls[3] = cyl;
            dls[4] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dlt = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dls, global::Xamarin.Forms.VisualElement.BackgroundColorProperty, cyn);
            object czv = dlt;
            dlq.Add(dlr, dlt);
            global::System.Type dlu = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dlp.Add(dlu, czv);
            global::System.Type dlv = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dlw = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dlw.Add("", "http://xamarin.com/schemas/2014/forms");
            dlw.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dlw.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dlw.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dlw.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dlw.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dlw.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dlp.Add(dlv, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dlw, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dlp.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(125, 34)));
            object czw = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dlo)).ProvideValue(dlp);
            cxc.BackgroundColor = ((global::Xamarin.Forms.Color)(czw));
            cxc.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(20, 10, 20, 0));
            cxc.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            cwo.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
            cwo.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            cwh.Tapped += new global::System.EventHandler(cym.SelectProductsClicked);
            cwo.GestureRecognizers.Add(cwh);
            cwk.SetValue(global::Xamarin.Forms.Label.TextProperty, cwi);
            cwj.Key = "LabelPageHeadingStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dlx = cwj;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dly = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dlz = dly;
            global::System.Type dma = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dmb = new object[7 - 1 + 1];
            dmb[0] = cwk;
            dmb[1] = cwo;
            dmb[2] = cxc;
            dmb[3] = cxd;
            dmb[4] = cxe;
            dmb[5] = cyl;
            dmb[6] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dmc = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dmb, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object czx = dmc;
            dlz.Add(dma, dmc);
            global::System.Type dmd = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dly.Add(dmd, czx);
            global::System.Type dme = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dmf = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dmf.Add("", "http://xamarin.com/schemas/2014/forms");
            dmf.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dmf.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dmf.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dmf.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dmf.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dmf.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dly.Add(dme, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dmf, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dly.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(132, 36)));
            object czy = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dlx)).ProvideValue(dly);
            cwk.Style = (global::Xamarin.Forms.Style)(czy);
            cwk.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            cwo.Children.Add(cwk);
            cwn.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.EndAndExpand);
            cwl.Key = "MaterialFontFamily";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dmg = cwl;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dmh = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dmi = dmh;
            global::System.Type dmj = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dmk = new object[7 - 1 + 1];
            dmk[0] = cwn;
            dmk[1] = cwo;
            dmk[2] = cxc;
            dmk[3] = cxd;
            dmk[4] = cxe;
            dmk[5] = cyl;
            dmk[6] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dml = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dmk, global::Xamarin.Forms.Label.FontFamilyProperty, cyn);
            object czz = dml;
            dmi.Add(dmj, dml);
            global::System.Type dmm = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dmh.Add(dmm, czz);
            global::System.Type dmn = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dmo = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dmo.Add("", "http://xamarin.com/schemas/2014/forms");
            dmo.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dmo.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dmo.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dmo.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dmo.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dmo.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dmh.Add(dmn, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dmo, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dmh.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(135, 28)));
            object daa = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dmg)).ProvideValue(dmh);
            cwn.FontFamily = ((string)(daa));
            cwn.SetValue(global::Xamarin.Forms.Label.TextProperty, "\uF142");
            cwm.Key = "HeadingTextColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dmp = cwm;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dmq = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dmr = dmq;
            global::System.Type dms = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dmt = new object[7 - 1 + 1];
            dmt[0] = cwn;
            dmt[1] = cwo;
            dmt[2] = cxc;
            dmt[3] = cxd;
            dmt[4] = cxe;
            dmt[5] = cyl;
            dmt[6] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dmu = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dmt, global::Xamarin.Forms.Label.TextColorProperty, cyn);
            object dab = dmu;
            dmr.Add(dms, dmu);
            global::System.Type dmv = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dmq.Add(dmv, dab);
            global::System.Type dmw = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dmx = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dmx.Add("", "http://xamarin.com/schemas/2014/forms");
            dmx.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dmx.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dmx.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dmx.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dmx.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dmx.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dmq.Add(dmw, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dmx, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dmq.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(137, 28)));
            object dac = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dmp)).ProvideValue(dmq);
            cwn.TextColor = ((global::Xamarin.Forms.Color)(dac));
            global::Xamarin.Forms.Label dmy = cwn;
            global::Xamarin.Forms.BindableProperty dmz = global::Xamarin.Forms.Label.FontSizeProperty;
            global::Xamarin.Forms.FontSizeConverter dna = new global::Xamarin.Forms.FontSizeConverter();
            string dnb = "40";
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dnc = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dnd = dnc;
            global::System.Type dne = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dnf = new object[7 - 1 + 1];
            dnf[0] = cwn;
            dnf[1] = cwo;
            dnf[2] = cxc;
            dnf[3] = cxd;
            dnf[4] = cxe;
            dnf[5] = cyl;
            dnf[6] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dng = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dnf, global::Xamarin.Forms.Label.FontSizeProperty, cyn);
            object dad = dng;
            dnd.Add(dne, dng);
            global::System.Type dnh = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dnc.Add(dnh, dad);
            global::System.Type dni = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dnj = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dnj.Add("", "http://xamarin.com/schemas/2014/forms");
            dnj.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dnj.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dnj.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dnj.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dnj.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dnj.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dnc.Add(dni, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dnj, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dnc.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(138, 28)));
            cwn.SetValue(dmz, ((global::Xamarin.Forms.IExtendedTypeConverter)(dna)).ConvertFromInvariantString(dnb, dnc));
            cwn.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 50d);
            cwn.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            cwn.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("End"));
            cwo.Children.Add(cwn);
            cxc.Children.Add(cwo);
            cwq.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 2d);
            cwq.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            cwp.Key = "HeadingTextColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dnk = cwp;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dnl = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dnm = dnl;
            global::System.Type dnn = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dno = new object[6 - 1 + 1];
            dno[0] = cwq;
            dno[1] = cxc;
            dno[2] = cxd;
            dno[3] = cxe;
            dno[4] = cyl;
            dno[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dnp = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dno, global::Xamarin.Forms.VisualElement.BackgroundColorProperty, cyn);
            object dae = dnp;
            dnm.Add(dnn, dnp);
            global::System.Type dnq = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dnl.Add(dnq, dae);
            global::System.Type dnr = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dns = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dns.Add("", "http://xamarin.com/schemas/2014/forms");
            dns.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dns.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dns.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dns.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dns.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dns.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dnl.Add(dnr, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dns, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dnl.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(144, 86)));
            object daf = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dnk)).ProvideValue(dnl);
            cwq.BackgroundColor = ((global::Xamarin.Forms.Color)(daf));
            cxc.Children.Add(cwq);
            cwt.SetValue(global::Xamarin.Forms.Label.TextProperty, cwr);
            cws.Key = "LabelNormalStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dnt = cws;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dnu = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dnv = dnu;
            global::System.Type dnw = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dnx = new object[6 - 1 + 1];
            dnx[0] = cwt;
            dnx[1] = cxc;
            dnx[2] = cxd;
            dnx[3] = cxe;
            dnx[4] = cyl;
            dnx[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dny = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dnx, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object dag = dny;
            dnv.Add(dnw, dny);
            global::System.Type dnz = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dnu.Add(dnz, dag);
            global::System.Type doa = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dob = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dob.Add("", "http://xamarin.com/schemas/2014/forms");
            dob.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dob.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dob.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dob.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dob.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dob.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dnu.Add(doa, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dob, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dnu.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(147, 24)));
            object dah = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dnt)).ProvideValue(dnu);
            cwt.Style = (global::Xamarin.Forms.Style)(dah);
            cxc.Children.Add(cwt);
            cwx.SetValue(global::Xamarin.Forms.Label.TextProperty, cwu);
            cwv.Key = "LabelNormalStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension doc = cwv;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dod = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider doe = dod;
            global::System.Type dof = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dog = new object[6 - 1 + 1];
            dog[0] = cwx;
            dog[1] = cxc;
            dog[2] = cxd;
            dog[3] = cxe;
            dog[4] = cyl;
            dog[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider doh = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dog, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object dai = doh;
            doe.Add(dof, doh);
            global::System.Type doi = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dod.Add(doi, dai);
            global::System.Type doj = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dok = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dok.Add("", "http://xamarin.com/schemas/2014/forms");
            dok.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dok.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dok.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dok.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dok.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dok.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dod.Add(doj, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dok, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dod.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(151, 32)));
            object daj = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(doc)).ProvideValue(dod);
            cwx.Style = (global::Xamarin.Forms.Style)(daj);
            cww.Key = "ListViewDetailTextColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dol = cww;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dom = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider don = dom;
            global::System.Type doo = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dop = new object[6 - 1 + 1];
            dop[0] = cwx;
            dop[1] = cxc;
            dop[2] = cxd;
            dop[3] = cxe;
            dop[4] = cyl;
            dop[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider doq = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dop, global::Xamarin.Forms.Label.TextColorProperty, cyn);
            object dak = doq;
            don.Add(doo, doq);
            global::System.Type dor = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dom.Add(dor, dak);
            global::System.Type dos = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dot = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dot.Add("", "http://xamarin.com/schemas/2014/forms");
            dot.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dot.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dot.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dot.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dot.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dot.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dom.Add(dos, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dot, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dom.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(152, 32)));
            object dal = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dol)).ProvideValue(dom);
            cwx.TextColor = ((global::Xamarin.Forms.Color)(dal));
            cxc.Children.Add(cwx);
            cwy.SetValue(global::Xamarin.Forms.FlexLayout.WrapProperty, new global::Xamarin.Forms.FlexWrapTypeConverter().ConvertFromInvariantString("Wrap"));
            cwy.SetValue(global::Xamarin.Forms.FlexLayout.JustifyContentProperty, new global::Xamarin.Forms.FlexJustifyTypeConverter().ConvertFromInvariantString("Start"));
            cxc.Children.Add(cwy);
            cxb.SetValue(global::Xamarin.Forms.Button.TextProperty, cwz);
            cxa.Key = "NoramlButtonStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dou = cxa;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dov = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dow = dov;
            global::System.Type dox = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] doy = new object[6 - 1 + 1];
            doy[0] = cxb;
            doy[1] = cxc;
            doy[2] = cxd;
            doy[3] = cxe;
            doy[4] = cyl;
            doy[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider doz = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(doy, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object dam = doz;
            dow.Add(dox, doz);
            global::System.Type dpa = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dov.Add(dpa, dam);
            global::System.Type dpb = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dpc = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dpc.Add("", "http://xamarin.com/schemas/2014/forms");
            dpc.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dpc.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dpc.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dpc.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dpc.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dpc.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dov.Add(dpb, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dpc, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dov.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(162, 25)));
            object dan = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dou)).ProvideValue(dov);
            cxb.Style = (global::Xamarin.Forms.Style)(dan);
            cxb.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(20, 20, 20, 20));
            cxb.Clicked += new global::System.EventHandler(cym.RequestForClicked);
            cxc.Children.Add(cxb);
            cxd.Children.Add(cxc);
            cxe.Content = cxd;
            cyl.Children.Add(cxe);
            cyk.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            cyk.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            cyk.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            cyk.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(20, 20, 20, 20));
            cxh.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            cxh.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            cxh.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            cxf.Key = "LabelNormalStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dpd = cxf;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dpe = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dpf = dpe;
            global::System.Type dpg = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dph = new object[4 - 1 + 1];
            dph[0] = cxh;
            dph[1] = cyk;
            dph[2] = cyl;
            dph[3] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dpi = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dph, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object dao = dpi;
            dpf.Add(dpg, dpi);
            global::System.Type dpj = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dpe.Add(dpj, dao);
            global::System.Type dpk = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dpl = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dpl.Add("", "http://xamarin.com/schemas/2014/forms");
            dpl.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dpl.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dpl.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dpl.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dpl.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dpl.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dpf.Add(dpk, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dpl, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dpf.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(175, 21)));
            object dap = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dpd)).ProvideValue(dpf);
            cxh.Style = (global::Xamarin.Forms.Style)(dap);
            cxh.SetValue(global::Xamarin.Forms.Label.TextProperty, cxg);
            cyk.Children.Add(cxh);
            cya.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            cxi.Key = "LabelNormalStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dpm = cxi;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dpn = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dpo = dpn;
            global::System.Type dpp = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dpq = new object[4 - 1 + 1];
            dpq[0] = cya;
            dpq[1] = cyk;
            dpq[2] = cyl;
            dpq[3] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dpr = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dpq, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object daq = dpr;
            dpo.Add(dpp, dpr);
            global::System.Type dtp = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dpn.Add(dtp, daq);
            global::System.Type dtq = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dtr = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dtr.Add("", "http://xamarin.com/schemas/2014/forms");
            dtr.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dtr.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dtr.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dtr.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dtr.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dtr.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dpo.Add(dtq, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dtr, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dpo.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(181, 21)));
            object dar = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dpm)).ProvideValue(dpo);
            cya.Style = (global::Xamarin.Forms.Style)(dar);
            cya.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            cya.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 20));
            cxk.SetValue(global::Xamarin.Forms.Span.TextProperty, cxj);
            cxz.Spans.Add(cxk);
            cxl.SetValue(global::Xamarin.Forms.Span.TextProperty, " ");
            cxz.Spans.Add(cxl);
            cxq.SetValue(global::Xamarin.Forms.Span.TextProperty, cxm);
            cxn.Key = "RedColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dps = cxn;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dpt = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dpu = dpt;
            global::System.Type dpv = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dpw = new object[6 - 1 + 1];
            dpw[0] = cxq;
            dpw[1] = cxz;
            dpw[2] = cya;
            dpw[3] = cyk;
            dpw[4] = cyl;
            dpw[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dpx = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dpw, global::Xamarin.Forms.Span.TextColorProperty, cyn);
            object das = dpx;
            dpu.Add(dpv, dpx);
            global::System.Type dpy = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dpt.Add(dpy, das);
            global::System.Type dpz = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dqa = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dqa.Add("", "http://xamarin.com/schemas/2014/forms");
            dqa.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dqa.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dqa.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dqa.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dqa.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dqa.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dpt.Add(dpz, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dqa, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dpt.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(189, 39)));
            object dat = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dps)).ProvideValue(dpt);
            cxq.TextColor = ((global::Xamarin.Forms.Color)(dat));
            cxq.SetValue(global::Xamarin.Forms.Span.TextDecorationsProperty, new global::Xamarin.Forms.TextDecorationConverter().ConvertFromInvariantString("Underline"));
            global::Xamarin.Forms.Span dqb = cxq;
            global::Xamarin.Forms.BindableProperty dqc = global::Xamarin.Forms.Span.FontSizeProperty;
            global::Xamarin.Forms.FontSizeConverter dqd = new global::Xamarin.Forms.FontSizeConverter();
            string dqe = "18";
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dqf = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dqg = dqf;
            global::System.Type dqh = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dqi = new object[6 - 1 + 1];
            dqi[0] = cxq;
            dqi[1] = cxz;
            dqi[2] = cya;
            dqi[3] = cyk;
            dqi[4] = cyl;
            dqi[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dqj = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dqi, global::Xamarin.Forms.Span.FontSizeProperty, cyn);
            object dau = dqj;
            dqg.Add(dqh, dqj);
            global::System.Type dqk = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dqf.Add(dqk, dau);
            global::System.Type dql = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dqm = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dqm.Add("", "http://xamarin.com/schemas/2014/forms");
            dqm.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dqm.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dqm.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dqm.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dqm.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dqm.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dqf.Add(dql, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dqm, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dqf.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(191, 39)));
            cxq.SetValue(dqc, ((global::Xamarin.Forms.IExtendedTypeConverter)(dqd)).ConvertFromInvariantString(dqe, dqf));
            cxo.Key = "AvenirNextBold";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dqn = cxo;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dqo = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dqp = dqo;
            global::System.Type dqq = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dqr = new object[6 - 1 + 1];
            dqr[0] = cxq;
            dqr[1] = cxz;
            dqr[2] = cya;
            dqr[3] = cyk;
            dqr[4] = cyl;
            dqr[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dqs = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dqr, global::Xamarin.Forms.Span.FontFamilyProperty, cyn);
            object dav = dqs;
            dqp.Add(dqq, dqs);
            global::System.Type dqt = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dqo.Add(dqt, dav);
            global::System.Type dqu = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dqv = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dqv.Add("", "http://xamarin.com/schemas/2014/forms");
            dqv.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dqv.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dqv.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dqv.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dqv.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dqv.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dqo.Add(dqu, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dqv, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dqo.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(191, 53)));
            object daw = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dqn)).ProvideValue(dqo);
            cxq.FontFamily = ((string)(daw));
            cxp.Tapped += new global::System.EventHandler(cym.LoginClicked);
            cxq.GestureRecognizers.Add(cxp);
            cxz.Spans.Add(cxq);
            cxr.SetValue(global::Xamarin.Forms.Span.TextProperty, "! ");
            cxz.Spans.Add(cxr);
            cxt.SetValue(global::Xamarin.Forms.Span.TextProperty, cxs);
            cxz.Spans.Add(cxt);
            cxu.SetValue(global::Xamarin.Forms.Span.TextProperty, " ");
            cxz.Spans.Add(cxu);
            cxy.SetValue(global::Xamarin.Forms.Span.TextProperty, "www.company-registry.example");
            cxv.Key = "NormalButtonBackgroundColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dqw = cxv;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dqx = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dqy = dqx;
            global::System.Type dqz = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dra = new object[6 - 1 + 1];
            dra[0] = cxy;
            dra[1] = cxz;
            dra[2] = cya;
            dra[3] = cyk;
            dra[4] = cyl;
            dra[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider drb = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dra, global::Xamarin.Forms.Span.TextColorProperty, cyn);
            object dax = drb;
            dqy.Add(dqz, drb);
            global::System.Type drc = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dqx.Add(drc, dax);
            global::System.Type drd = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dre = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dre.Add("", "http://xamarin.com/schemas/2014/forms");
            dre.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dre.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dre.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dre.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dre.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dre.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dqx.Add(drd, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dre, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dqx.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(200, 39)));
            object day = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dqw)).ProvideValue(dqx);
            cxy.TextColor = ((global::Xamarin.Forms.Color)(day));
            cxy.SetValue(global::Xamarin.Forms.Span.TextDecorationsProperty, new global::Xamarin.Forms.TextDecorationConverter().ConvertFromInvariantString("Underline"));
            global::Xamarin.Forms.Span drf = cxy;
            global::Xamarin.Forms.BindableProperty drg = global::Xamarin.Forms.Span.FontSizeProperty;
            global::Xamarin.Forms.FontSizeConverter drh = new global::Xamarin.Forms.FontSizeConverter();
            string dri = "18";
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider drj = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider drk = drj;
            global::System.Type drl = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] drm = new object[6 - 1 + 1];
            drm[0] = cxy;
            drm[1] = cxz;
            drm[2] = cya;
            drm[3] = cyk;
            drm[4] = cyl;
            drm[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider drn = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(drm, global::Xamarin.Forms.Span.FontSizeProperty, cyn);
            object daz = drn;
            drk.Add(drl, drn);
            global::System.Type dro = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            drj.Add(dro, daz);
            global::System.Type drp = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver drq = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            drq.Add("", "http://xamarin.com/schemas/2014/forms");
            drq.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            drq.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            drq.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            drq.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            drq.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            drq.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            drj.Add(drp, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(drq, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            drj.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(202, 39)));
            cxy.SetValue(drg, ((global::Xamarin.Forms.IExtendedTypeConverter)(drh)).ConvertFromInvariantString(dri, drj));
            cxw.Key = "AvenirNextBold";
            global::Xamarin.Forms.Xaml.StaticResourceExtension drr = cxw;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider drs = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider drt = drs;
            global::System.Type dru = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] drv = new object[6 - 1 + 1];
            drv[0] = cxy;
            drv[1] = cxz;
            drv[2] = cya;
            drv[3] = cyk;
            drv[4] = cyl;
            drv[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider drw = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(drv, global::Xamarin.Forms.Span.FontFamilyProperty, cyn);
            object dba = drw;
            drt.Add(dru, drw);
            global::System.Type drx = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            drs.Add(drx, dba);
            global::System.Type dry = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver drz = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            drz.Add("", "http://xamarin.com/schemas/2014/forms");
            drz.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            drz.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            drz.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            drz.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            drz.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            drz.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            drs.Add(dry, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(drz, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            drs.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(202, 53)));
            object dbb = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(drr)).ProvideValue(drs);
            cxy.FontFamily = ((string)(dbb));
            cxx.Tapped += new global::System.EventHandler(cym.WebClicked);
            cxy.GestureRecognizers.Add(cxx);
            cxz.Spans.Add(cxy);
            cya.SetValue(global::Xamarin.Forms.Label.FormattedTextProperty, cxz);
            cyk.Children.Add(cya);
            cyj.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            cyb.Key = "LabelNormalStyle";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dsa = cyb;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dsb = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dsc = dsb;
            global::System.Type dsd = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dse = new object[4 - 1 + 1];
            dse[0] = cyj;
            dse[1] = cyk;
            dse[2] = cyl;
            dse[3] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dsf = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dse, global::Xamarin.Forms.VisualElement.StyleProperty, cyn);
            object dbc = dsf;
            dsc.Add(dsd, dsf);
            global::System.Type dsg = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dsb.Add(dsg, dbc);
            global::System.Type dsh = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dsi = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dsi.Add("", "http://xamarin.com/schemas/2014/forms");
            dsi.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dsi.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dsi.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dsi.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dsi.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dsi.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dsb.Add(dsh, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dsi, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dsb.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(213, 21)));
            object dbd = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dsa)).ProvideValue(dsb);
            cyj.Style = (global::Xamarin.Forms.Style)(dbd);
            cyj.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            cyj.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 20));
            cyd.SetValue(global::Xamarin.Forms.Span.TextProperty, cyc);
            cyi.Spans.Add(cyd);
            cyh.SetValue(global::Xamarin.Forms.Span.TextProperty, "www.company-registry.example");
            cye.Key = "NormalButtonBackgroundColor";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dsj = cye;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dsk = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dsl = dsk;
            global::System.Type dsm = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dsn = new object[6 - 1 + 1];
            dsn[0] = cyh;
            dsn[1] = cyi;
            dsn[2] = cyj;
            dsn[3] = cyk;
            dsn[4] = cyl;
            dsn[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dso = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dsn, global::Xamarin.Forms.Span.TextColorProperty, cyn);
            object dbe = dso;
            dsl.Add(dsm, dso);
            global::System.Type dsp = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dsk.Add(dsp, dbe);
            global::System.Type dsq = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dsr = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dsr.Add("", "http://xamarin.com/schemas/2014/forms");
            dsr.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dsr.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dsr.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dsr.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dsr.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dsr.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dsk.Add(dsq, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dsr, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dsk.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(220, 39)));
            object dbf = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dsj)).ProvideValue(dsk);
            cyh.TextColor = ((global::Xamarin.Forms.Color)(dbf));
            cyh.SetValue(global::Xamarin.Forms.Span.TextDecorationsProperty, new global::Xamarin.Forms.TextDecorationConverter().ConvertFromInvariantString("Underline"));
            global::Xamarin.Forms.Span dss = cyh;
            global::Xamarin.Forms.BindableProperty dst = global::Xamarin.Forms.Span.FontSizeProperty;
            global::Xamarin.Forms.FontSizeConverter dsu = new global::Xamarin.Forms.FontSizeConverter();
            string dsv = "18";
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dsw = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dsx = dsw;
            global::System.Type dsy = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dsz = new object[6 - 1 + 1];
            dsz[0] = cyh;
            dsz[1] = cyi;
            dsz[2] = cyj;
            dsz[3] = cyk;
            dsz[4] = cyl;
            dsz[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dta = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dsz, global::Xamarin.Forms.Span.FontSizeProperty, cyn);
            object dbg = dta;
            dsx.Add(dsy, dta);
            global::System.Type dtb = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dsw.Add(dtb, dbg);
            global::System.Type dtc = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dtd = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dtd.Add("", "http://xamarin.com/schemas/2014/forms");
            dtd.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dtd.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dtd.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dtd.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dtd.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dtd.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dsw.Add(dtc, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dtd, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dsw.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(222, 39)));
            cyh.SetValue(dst, ((global::Xamarin.Forms.IExtendedTypeConverter)(dsu)).ConvertFromInvariantString(dsv, dsw));
            cyf.Key = "AvenirNextBold";
            global::Xamarin.Forms.Xaml.StaticResourceExtension dte = cyf;
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dtf = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider dtg = dtf;
            global::System.Type dth = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
            object[] dti = new object[6 - 1 + 1];
            dti[0] = cyh;
            dti[1] = cyi;
            dti[2] = cyj;
            dti[3] = cyk;
            dti[4] = cyl;
            dti[5] = cym;
            global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider dtj = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(dti, global::Xamarin.Forms.Span.FontFamilyProperty, cyn);
            object dbh = dtj;
            dtg.Add(dth, dtj);
            global::System.Type dtk = typeof(global::Xamarin.Forms.Xaml.IReferenceProvider);
            dtf.Add(dtk, dbh);
            global::System.Type dtl = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
            global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver dtm = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            dtm.Add("", "http://xamarin.com/schemas/2014/forms");
            dtm.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            dtm.Add("d", "http://xamarin.com/schemas/2014/forms/design");
            dtm.Add("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            dtm.Add("inputLayout", "clr-namespace:Syncfusion.XForms.TextInputLayout;assembly=Syncfusion.Core.XForms");
            dtm.Add("resources", "clr-namespace:Melleno.Resx;assembly=Melleno");
            dtm.Add("ios", "clr-namespace:Xamarin.Forms.PlatformConfiguration.iOSSpecific;assembly=Xamarin.Forms.Core");
            dtf.Add(dtl, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(dtm, global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Melleno.Pages.PremiumPromotionPage)).Assembly));
            dtf.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(222, 53)));
            object dbi = ((global::Xamarin.Forms.Xaml.IMarkupExtension)(dte)).ProvideValue(dtf);
            cyh.FontFamily = ((string)(dbi));
            cyg.Tapped += new global::System.EventHandler(cym.WebClicked);
            cyh.GestureRecognizers.Add(cyg);
            cyi.Spans.Add(cyh);
            cyj.SetValue(global::Xamarin.Forms.Label.FormattedTextProperty, cyi);
            cyk.Children.Add(cyj);
            cyl.Children.Add(cyk);
            cym.SetValue(global::Xamarin.Forms.ContentPage.ContentProperty, cyl);
        }
    }
}
