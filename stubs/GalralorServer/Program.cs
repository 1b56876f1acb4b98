// Stand-in for the company-data REST service that GalralorApiClient talks to (base path /rest/v1/).
// Answers every call the client makes from its own data (data.json and files/): Basic and Bearer
// auth, searches, favourites, messages, company sections, purchases and the HTML pages.
// Start: dotnet run --project stubs/GalralorServer -- --urls http://127.0.0.1:5080
// In a test: var (app, address) = ServerApp.Start("http://127.0.0.1:0");
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GalralorServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var app = ServerApp.Build(args);
            app.Start();
            Console.WriteLine("GalralorServer listening on " + string.Join(", ", app.Urls) + " (base path /rest/v1/)");
            app.WaitForShutdown();
        }
    }

    public static class ServerApp
    {
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        static readonly string[] ReportTokens =
        {
            "kockazati_besorolas", "kockazati_index", "penzugy_tendencia", "penzugy_tablazat", "kerhitel", "arbevaee", "sjtoke",
            "letszam", "tulajvez_befolyas", "zrttulajdonosok", "pozneg", "vtulaj", "quickreport", "stability", "esg", "exportkepessegi"
        };

        /// <summary>Starts the server on url (port 0 picks a free port) and returns it with its bound address.</summary>
        public static (WebApplication App, string Address) Start(string url)
        {
            var app = Build(new[] { "--urls", url });
            app.StartAsync().GetAwaiter().GetResult();
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return (app, address);
        }

        public static Store StoreOf(WebApplication app)
        {
            return app.Services.GetRequiredService<Store>();
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(new Store(AppContext.BaseDirectory));
            builder.Services.ConfigureHttpJsonOptions(o =>
            {
                o.SerializerOptions.PropertyNamingPolicy = null;
                o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
                o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
                o.SerializerOptions.PropertyNameCaseInsensitive = true;
            });
            var app = builder.Build();
            var s = app.Services.GetRequiredService<Store>();
            var api = app.MapGroup("/rest/v1");

            // ---- full accounts ----
            api.MapGet("/melleno/loginandrights", (HttpRequest r) =>
            {
                var user = Basic(r, out var name, out var password) ? s.CheckPassword(name, password) : null;
                if (user == null)
                {
                    return Unauthorized(r, T(r, "Hibás felhasználónév vagy jelszó.", "Wrong user name or password."));
                }
                if (user.ValidTo < DateTime.Now)
                {
                    return Refuse(r, "Az előfizetése lejárt.", "Your subscription has expired.");
                }
                return Results.Json(new { token = s.NewToken(user), rights = user.Rights }, Json);
            });
            api.MapGet("/login", (HttpRequest r) =>
            {
                var user = Basic(r, out var name, out var password) ? s.CheckPassword(name, password) : null;
                if (user == null)
                {
                    return Unauthorized(r, T(r, "Hibás felhasználónév vagy jelszó.", "Wrong user name or password."));
                }
                return Results.Json(new { token = s.NewToken(user) }, Json);
            });
            api.MapGet("/logout", (HttpRequest r) =>
            {
                var user = User(s, r, out _);
                if (user == null)
                {
                    return Unauthorized(r, null);
                }
                s.DropToken(Token(r));
                return Results.Json(new { }, Json);
            });
            api.MapGet("/userprofile", (HttpRequest r) =>
            {
                var u = User(s, r, out _);
                if (u == null)
                {
                    return Unauthorized(r, null);
                }
                return Results.Json(new
                {
                    userid = u.Username, valid_from = u.ValidFrom, valid_to = u.ValidTo, name = u.Name, phone = u.Phone, email = u.Email,
                    firmname = u.Firmname, regnum = u.Regnum, headquarters = u.Headquarters, firm_phone = u.FirmPhone, firm_email = u.FirmEmail
                }, Json);
            });
            api.MapGet("/melleno/rights", (HttpRequest r) =>
            {
                var u = User(s, r, out _);
                return u == null ? Unauthorized(r, null) : Results.Json(u.Rights, Json);
            });
            api.MapPost("/lostpassword", (HttpRequest r, JsonObject body) =>
            {
                var email = (string)body?["email"];
                var user = s.Data.Users.FirstOrDefault(u => email != null && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
                if (user == null)
                {
                    return Results.Json(new { error = T(r, "Ehhez az e-mail címhez nem tartozik felhasználó.", "No user belongs to this e-mail address.") }, Json, statusCode: 400);
                }
                user.Password = "Uj" + s.NewOtp();
                s.SendMail(user.Email, T(r, "Új jelszó", "New password"),
                    T(r, $"Kedves {user.Name}!\nFelhasználónév: {user.Username}\nÚj jelszava: {user.Password}", $"Dear {user.Name},\nUser name: {user.Username}\nYour new password: {user.Password}"));
                return Results.Json(new { }, Json);
            });
            api.MapPost("/requestingoffer", (HttpRequest r, JsonObject body) =>
            {
                var email = (string)body?["email"];
                var products = body?["products"] as JsonArray;
                if (string.IsNullOrWhiteSpace(email) || products == null || products.Count == 0)
                {
                    return Results.Json(new { error = T(r, "Az e-mail cím és legalább egy termék megadása kötelező.", "An e-mail address and at least one product are required.") }, Json, statusCode: 400);
                }
                var text = string.Join("\n", new[] { "contactname", "firmname", "headquarters", "phone", "username", "comment" }.Select(k => $"{k}: {(string)body[k]}"))
                    + "\nproducts: " + string.Join(", ", products.Select(p => (string)p));
                lock (s.Offers)
                {
                    s.Offers.Add(email + "\n" + text);
                }
                s.SendMail("ertekesites@melleno.example", "Ajánlatkérés: " + email, text);
                s.SendMail(email, T(r, "Ajánlatkérését megkaptuk", "We received your request for an offer"), text);
                return Results.Json(new { }, Json);
            });
            api.MapGet("/melleno/updatetime", () => Results.Json(new { updateTime = s.UpdateTime.ToString("r") }, Json));

            // ---- messages ----
            api.MapGet("/melleno/messages", (HttpRequest r) =>
            {
                // Messages are served without sign-in: a token the server doesn't know counts as none.
                var user = User(s, r, out _);
                var types = Q(r, "type").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                if (types.Contains("marketing"))
                {
                    types.Add("newsletter");
                }
                var id = QInt(r, "id");
                var minid = QInt(r, "minid");
                var mindate = Store.ParseDate(Q(r, "mindate"));
                var list = s.Data.Messages.Where(m => types.Contains(m.Type)
                        && (id == 0 || m.Id == id) && m.Id >= minid && (mindate == null || m.Date >= mindate)
                        && (m.Type != "gct" || user != null && !user.Accepted.Contains(m.Id))
                        && (m.Type != "complist" && m.Type != "perslist" || m.Show != "never" && (m.Show != "once" || s.FirstShowToDevice(Q(r, "deviceid"), m.Id))))
                    .OrderByDescending(m => m.Date).Skip(QInt(r, "startindex"));
                var max = QInt(r, "maxcount");
                return Results.Json((max > 0 ? list.Take(max) : list).Select(m => new
                {
                    m.Id, Type = m.Type, show = m.Show, date = m.Date, valid_to = m.ValidTo, title = L(r, m.Title), desc = L(r, m.Desc)
                }), Json);
            });
            api.MapGet("/melleno/messages/{id:int}", (HttpRequest r, int id) =>
            {
                var m = s.Data.Messages.FirstOrDefault(x => x.Id == id);
                return m == null ? Results.NotFound() : Results.Content(HtmlBuilder.Message(L(r, m.Title), L(r, m.Html)), "text/html");
            });
            api.MapPatch("/melleno/messages/{id:int}", (HttpRequest r, int id, JsonObject body) =>
            {
                var user = User(s, r, out _);
                if (user == null)
                {
                    return Unauthorized(r, null);
                }
                if ((bool?)body?["accepted"] == true && !user.Accepted.Contains(id))
                {
                    user.Accepted.Add(id);
                }
                return Results.Json(new { }, Json);
            });

            // ---- searches ----
            api.MapGet("/melleno/gyorskereses", (HttpRequest r) =>
            {
                User(s, r, out var bad);
                if (bad)
                {
                    return Unauthorized(r, null);
                }
                var query = Q(r, "cegnev").Trim();
                if (query.Length == 0)
                {
                    return Refuse(r, "Adja meg a keresett cég nevét!", "Enter the name of the company!");
                }
                var alsoCeased = QBool(r, "megszuntcegekis");
                var onlyNormal = QBool(r, "csaknormalcegek");
                var firms = s.Data.Companies.Where(f => (alsoCeased || !f.IsCeased) && (!onlyNormal || f.FormCode != "97")).ToList();
                var words = Store.Words(query);
                var exact = firms.Where(f => s.IdMatch(f, query) || s.NameHits(f, words, true) == words.Length).ToList();
                var similar = firms.Where(f => !exact.Contains(f) && s.NameHits(f, words, true) > 0).ToList();
                return Results.Json(SearchResult(exact, similar, QInt(r, "startindex"), QInt(r, "maxcount")), Json);
            });
            api.MapGet("/melleno/light", (HttpRequest r) =>
            {
                User(s, r, out var bad);
                if (bad)
                {
                    return Unauthorized(r, null);
                }
                var name = Q(r, "name").Trim();
                var seat = Q(r, "headquarters").Trim();
                var taxnum = Store.Digits(Q(r, "taxnum"));
                var regnum = Store.Digits(Q(r, "regnum"));
                if (name == "" && seat == "" && taxnum == "" && regnum == "")
                {
                    return Refuse(r, "Adjon meg legalább egy keresési feltételt!", "Enter at least one search condition!");
                }
                var alsoFormer = !QBool(r, "onlyvalid");
                var firms = s.Data.Companies.Where(f => (QBool(r, "also_ceased_companies") || !f.IsCeased) && (QBool(r, "all_economic_forms") || f.FormCode != "97")
                    && (seat == "" || Store.Norm(f.Seat).Contains(Store.Norm(seat)))
                    && (taxnum == "" || Store.Digits(f.Taxnum).StartsWith(taxnum))
                    && (regnum == "" || Store.Digits(f.Regnum) == regnum)).ToList();
                var words = Store.Words(name);
                var exact = firms.Where(f => s.IdMatch(f, name) || s.NameHits(f, words, alsoFormer) == words.Length).ToList();
                var similar = firms.Where(f => !exact.Contains(f) && s.NameHits(f, words, alsoFormer) > 0).ToList();
                return Results.Json(SearchResult(exact, similar, QInt(r, "startindex"), QInt(r, "maxcount")), Json);
            });
            api.MapGet("/melleno/light/{cid}", (HttpRequest r, string cid) =>
            {
                var user = User(s, r, out var bad);
                if (bad)
                {
                    return Unauthorized(r, null);
                }
                var f = s.Firm(cid);
                if (f == null)
                {
                    return NoFirm(r);
                }
                Visit(user, f);
                var last = f.Financials.OrderBy(x => x.Year).LastOrDefault();
                return Results.Json(new
                {
                    HosszuNev = f.Name, RovidNev = f.ShortName, Szekhely = f.Seat, Cegjegyzekszam = f.Regnum, Adoszam = f.Taxnum,
                    AMinosites = (string)f.Rating?["kockazat"]?["besorolas_new"], AlapitasDatuma = f.Founded, jegyzetttoke = f.Capital,
                    telephelyekszama = f.Sites.ToString(), optenlink = PublicLink(r, f), Fotevekenyseg = f.MainActivity,
                    Cegjegyzesre = string.Join(", ", Managers(s, f).Select(l => s.NodeName(l.From))), Web = f.Web,
                    Letszam = last?.Staff.ToString(), Arbevetel = last == null ? null : Money(last.Revenue), Adozott = last == null ? null : Money(last.Profit), Ev = last?.Year
                }, Json);
            });
            api.MapGet("/melleno/personlist", (HttpRequest r) =>
            {
                User(s, r, out var bad);
                if (bad)
                {
                    return Unauthorized(r, null);
                }
                if (Q(r, "name").Trim() == "")
                {
                    return Refuse(r, "A név megadása kötelező.", "The name is required.");
                }
                var people = s.FindPeople(Q(r, "name"), Q(r, "mothersname"), Q(r, "birthday"), Q(r, "address_city"));
                var start = QInt(r, "startindex");
                var max = QInt(r, "maxcount");
                var page = people.Skip(start).Take(max > 0 ? max : people.Count).ToList();
                var year = s.Data.Companies.SelectMany(f => f.Financials).Select(x => x.Year).DefaultIfEmpty().Max();
                return Results.Json(new Dictionary<string, object>
                {
                    ["Total-Found"] = people.Count,
                    ["List-Index"] = start,
                    ["List-Count"] = page.Count,
                    ["Turnover-Year"] = year,
                    ["similar"] = false,
                    ["list"] = page.Select(p => PersonElement(s, p, year)).ToList(),
                }, Json);
            });

            // ---- favourites, watch list, browsing history ----
            foreach (var (path, pick) in new (string, Func<Account, List<string>>)[] { ("favourites", a => a.Favourites), ("watchlist", a => a.Watchlist) })
            {
                api.MapGet("/melleno/" + path, (HttpRequest r) =>
                {
                    var u = User(s, r, out _);
                    return u == null ? Unauthorized(r, null) : Results.Json(new { list = pick(u).Select(s.Firm).Where(f => f != null).Select(ListaElem) }, Json);
                });
                api.MapGet("/melleno/" + path + "/{cid}", (HttpRequest r, string cid) =>
                {
                    var u = User(s, r, out _);
                    return u == null ? Unauthorized(r, null) : Results.Json(new { isfavourite = pick(u).Contains(s.Firm(cid)?.Cid) }, Json);
                });
                api.MapPost("/melleno/" + path, (HttpRequest r, JsonObject body) =>
                {
                    var u = User(s, r, out _);
                    if (u == null)
                    {
                        return Unauthorized(r, null);
                    }
                    var f = s.Firm((string)body?["CID"]);
                    if (f == null)
                    {
                        return Results.Json(new { valid = false, text = T(r, "Nincs ilyen cég.", "No such company.") }, Json, statusCode: 400);
                    }
                    if (pick(u).Contains(f.Cid))
                    {
                        return Results.Json(new { valid = false, text = T(r, "A cég már szerepel a listában.", "The company is already on the list.") }, Json, statusCode: 400);
                    }
                    pick(u).Add(f.Cid);
                    return Results.Json(new { valid = true }, Json);
                });
                api.MapDelete("/melleno/" + path + "/{cid}", (HttpRequest r, string cid) =>
                {
                    var u = User(s, r, out _);
                    if (u == null)
                    {
                        return Unauthorized(r, null);
                    }
                    if (!pick(u).Remove(s.Firm(cid)?.Cid))
                    {
                        return Results.Json(new { valid = false, text = T(r, "A cég nem szerepel a listában.", "The company is not on the list.") }, Json, statusCode: 400);
                    }
                    return Results.Json(new { valid = true }, Json);
                });
            }
            api.MapGet("/melleno/browsinghistory", (HttpRequest r) =>
            {
                var u = User(s, r, out _);
                return u == null ? Unauthorized(r, null) : Results.Json(new { list = u.Browsing.AsEnumerable().Reverse().Select(s.Firm).Select(ListaElem) }, Json);
            });

            // ---- company sections ----
            api.MapGet("/melleno/report/{cid}", (HttpRequest r, string cid) => Section(s, r, cid, null, (u, f) => Report(s, r, f, u, false)));
            api.MapGet("/melleno/analysis/{cid}", (HttpRequest r, string cid) => Section(s, r, cid, "CegElemzes", (u, f) => Report(s, r, f, u, true)));
            api.MapGet("/melleno/firmaudit/{cid}", (HttpRequest r, string cid) => Section(s, r, cid, "Cegellenorzo", (u, f) => new
            {
                alapadatok = Alapadatok(s, f),
                kategoriak = f.Events.GroupBy(e => e.Category).Select(g => new
                {
                    megnevezes = g.Key,
                    elemek = g.OrderByDescending(e => Store.ParseDate(e.Date)).Select(e => new
                    {
                        megnevezes = e.Title, negativitas = e.Kind, esedekesseg = e.Due, bejelentes = e.Date, koveteles_osszege = e.Amount,
                        kozzetetel = e.Date, hatalyossag_vege = e.Until, osszeg = e.Amount, reszletek = e.Details
                    })
                })
            }));
            api.MapGet("/melleno/incorporation/{**rest}", (HttpRequest r, string rest) => Register(s, r, rest, "CegKivonat", true));
            api.MapGet("/melleno/history/{**rest}", (HttpRequest r, string rest) => Register(s, r, rest, "CegTortenet", false));
            api.MapGet("/melleno/balancelist/{cid}", (HttpRequest r, string cid) => Section(s, r, cid, "MerlegTar", (u, f) => new
            {
                list = f.Balances.Select(b => new { primary_key = b.Key, datum = b.Datum, beadas = b.Beadas, title = b.Title, extension = b.Extension })
            }));
            api.MapGet("/melleno/balancefile/{cid}/{key}/{datum}", (HttpRequest r, string cid, string key, string datum) =>
                Document(s, r, s.Firm(cid), "MerlegTar", f => f.Balances.FirstOrDefault(x => x.Key == key && x.Datum == datum)));
            api.MapGet("/melleno/companyregister/{cid}", (HttpRequest r, string cid) => Section(s, r, cid, "Iratjegyzek", (u, f) => new
            {
                list = f.Documents.Select(d => new { primary_key = d.Key, type = d.Type, datum = d.Datum, title = d.Title, extension = d.Extension, info = d.Info, megjelenes = d.Megjelenes }),
                index = 0
            }));
            api.MapGet("/melleno/companyregister/{type}/{key}", (HttpRequest r, string type, string key) =>
            {
                var f = s.Data.Companies.FirstOrDefault(c => c.Documents.Any(d => d.Key == key && d.Type == type));
                return Document(s, r, f, "Iratjegyzek", firm => firm.Documents.First(d => d.Key == key && d.Type == type));
            });
            api.MapGet("/melleno/contactform/{cid}", (HttpRequest r, string cid) => Section(s, r, cid, "KapcsolatAdatlap", (u, f) => new
            {
                LongName = f.Name, MainTeaorText = f.MainActivity, TaxNum = f.Taxnum, RegNum = f.Regnum, Headquaters = f.Seat,
                Manager = string.Join(", ", Managers(s, f).Select(l => s.NodeName(l.From))), Phones = f.Phones, Faxes = f.Faxes, Emails = f.Emails,
                Webs = f.Web == null ? new List<string>() : new List<string> { f.Web }, optenlink = PublicLink(r, f)
            }));
            api.MapGet("/melleno/contactformlight/{cid}", (HttpRequest r, string cid) => Section(s, r, cid, "KapcsolatAdatlap", (u, f) => new
            {
                LongName = f.Name, MainTeaorText = f.MainActivity, TaxNum = f.Taxnum, RegNum = f.Regnum, Headquaters = f.Seat,
                Manager = string.Join(", ", Managers(s, f).Select(l => s.NodeName(l.From))), Phones = string.Join(", ", f.Phones), Faxes = string.Join(", ", f.Faxes),
                Emails = string.Join(", ", f.Emails), Webs = f.Web ?? "", optenlink = PublicLink(r, f)
            }));

            // ---- HTML pages (the app fetches them with its own HttpClient and Bearer token) ----
            api.MapGet("/melleno/contactnetwork/{id}/{file?}", (HttpRequest r, string id, string file) =>
            {
                var user = User(s, r, out _);
                if (user == null)
                {
                    return Unauthorized(r, null);
                }
                var isPerson = s.Person(id) != null;
                if (!isPerson && s.Firm(id) == null)
                {
                    return NoFirm(r);
                }
                if (!user.Rights.Contains("KapcsHalo") && !(isPerson && user.Rights.Contains("SzemelyesKapcsHalo")))
                {
                    return NoRight(r);
                }
                var net = HtmlBuilder.Network(s, isPerson ? id : s.Firm(id).Cid, r.Query, file != "noaddress");
                var dismissover = QInt(r, "dismissover");
                var omitover = QInt(r, "omitaddressconnectionsover");
                // Address connections are asked about first: leaving them out shrinks the network.
                if (omitover > 0 && net.AddressLinks > omitover)
                {
                    return Results.Json(new
                    {
                        TooManyAddressConnections = net.AddressLinks, ShowPopup = true,
                        PopupText = T(r, $"{net.AddressLinks} címkapcsolat található. Megjelenítsük őket?", $"{net.AddressLinks} address connections were found. Show them?"),
                        PopupOK = T(r, "Igen", "Yes"), PopupCancel = T(r, "Nem", "No"),
                        // The app appends FileName to the base URL: the same network without address connections.
                        FileName = "noaddress" + r.QueryString.Value
                    }, Json);
                }
                if (dismissover > 0 && net.Nodes.Count - 1 > dismissover)
                {
                    return Results.Json(new
                    {
                        TooManyConnections = net.Nodes.Count - 1, ShowPopup = true,
                        PopupText = T(r, $"A kapcsolati háló {net.Nodes.Count - 1} kapcsolatot tartalmaz. Megjelenítsük mindet?", $"The network holds {net.Nodes.Count - 1} connections. Show them all?"),
                        PopupOK = T(r, "Igen", "Yes"), PopupCancel = T(r, "Nem", "No")
                    }, Json);
                }
                return Html(HtmlBuilder.NetworkPage(s, net, T(r, "Kapcsolati háló", "Contact network"), QBool(r, "links")));
            });
            api.MapGet("/melleno/timeline/{cid}", (HttpRequest r, string cid) =>
            {
                var user = User(s, r, out _);
                var f = s.Firm(cid);
                if (user == null)
                {
                    return Unauthorized(r, null);
                }
                if (f == null)
                {
                    return NoFirm(r);
                }
                if (!user.Rights.Contains("IdoVonal"))
                {
                    return NoRight(r);
                }
                var show = new HashSet<string>();
                foreach (var (flag, right, kind) in new[] { ("positive", "IdoVonalPoz", "pozitiv"), ("negative", "IdoVonalNeg", "negativ"), ("ownership", "IdoVonalTul", "owner"), ("finance", "IdoVonalPenz", "finance") })
                {
                    if (QBool(r, flag) && user.Rights.Contains(right))
                    {
                        show.Add(kind);
                    }
                }
                return Html(HtmlBuilder.Timeline(s, f, Store.ParseDate(Q(r, "startdate")), Store.ParseDate(Q(r, "enddate")), show, Lang(r)));
            });
            api.MapGet("/melleno/graphs/{cid}/{type}", (HttpRequest r, string cid, string type) =>
            {
                var user = User(s, r, out _);
                var f = s.Firm(cid);
                if (user == null)
                {
                    return Unauthorized(r, null);
                }
                if (f == null)
                {
                    return NoFirm(r);
                }
                if (!user.Rights.Contains("CegRiport") && !user.Rights.Contains("CegElemzes"))
                {
                    return NoRight(r);
                }
                var html = HtmlBuilder.Graph(s, f, type, Lang(r));
                return html == null ? Results.NotFound() : Html(html);
            });
            app.MapGet("/mobilzoom/{token}/{username}/cegriport/{cid}", (HttpRequest r, string token, string username, string cid) =>
            {
                var user = s.ByToken(token);
                var f = s.Firm(cid);
                if (user == null || user.Username != username)
                {
                    return Unauthorized(r, null);
                }
                if (f == null)
                {
                    return NoFirm(r);
                }
                return Html(HtmlBuilder.Report(s, f, Lang(r), user.Rights.Contains("CegRiport")));
            });
            app.MapGet("/ceg/{cid}", (HttpRequest r, string cid) =>
            {
                var f = s.Firm(cid);
                return f == null ? Results.NotFound() : Html(HtmlBuilder.Public(f));
            });

            // ---- light (purchase) accounts ----
            api.MapGet("/melleno/purchaselogin", (HttpRequest r) =>
            {
                var type = QInt(r, "type");
                if (!Basic(r, out var email, out var password))
                {
                    return Results.Json(new { success = false, error = T(r, "Hiányzó belépési adatok.", "Missing credentials.") }, Json);
                }
                var light = s.Light(email, type);
                if (light == null && type == 2)
                {
                    light = s.AddLight(email, password, type, true);
                }
                if (light == null)
                {
                    return Results.Json(new { success = false, error = T(r, "Ezzel a címmel nincs regisztráció.", "There is no registration with this address.") }, Json);
                }
                if (!light.Active)
                {
                    return Results.Json(new { success = false, error = T(r, "A regisztráció még nincs megerősítve.", "The registration is not confirmed yet.") }, Json);
                }
                if (light.Password != password)
                {
                    return Results.Json(new { success = false, error = T(r, "Hibás e-mail cím vagy jelszó.", "Wrong e-mail address or password.") }, Json);
                }
                return Results.Json(new { success = true }, Json);
            });
            api.MapPost("/melleno/purchasenewregistration", (HttpRequest r, JsonObject body) =>
            {
                var email = (string)body?["email"];
                var password = (string)body?["password"];
                var type = (int?)body?["type"] ?? 0;
                if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(password))
                {
                    return Results.Json(new { success = false, error = T(r, "Az e-mail cím és a jelszó kötelező.", "E-mail address and password are required.") }, Json);
                }
                var light = s.Light(email, type);
                if (light != null && light.Active)
                {
                    return Results.Json(new { success = false, error = T(r, "Ez az e-mail cím már regisztrálva van.", "This e-mail address is already registered.") }, Json);
                }
                if (type != 0)
                {
                    s.AddLight(email, password, type, true);
                    return Results.Json(new { success = true }, Json);
                }
                light = light ?? s.AddLight(email, password, 0, false);
                light.Password = password;
                light.Otp = s.NewOtp();
                s.SendMail(email, T(r, "Regisztráció megerősítése", "Confirm your registration"), T(r, $"Az egyszer használatos jelszó: {light.Otp}", $"Your one-time password: {light.Otp}"));
                return Results.Json(new { success = true }, Json);
            });
            api.MapPost("/melleno/purchasenewregistrationotp", (HttpRequest r, JsonObject body) =>
            {
                var light = s.Light((string)body?["email"], 0);
                if (light == null || light.Otp == null || light.Otp != ((string)body?["otp"])?.Trim())
                {
                    return Results.Json(new { success = false, error = T(r, "Hibás egyszer használatos jelszó.", "Wrong one-time password.") }, Json);
                }
                light.Active = true;
                light.Otp = null;
                return Results.Json(new { success = true }, Json);
            });
            api.MapPost("/melleno/purchaseonetimepassword", (HttpRequest r, JsonObject body) =>
            {
                var email = (string)body?["email"];
                var light = s.Light(email, 0);
                if (light == null)
                {
                    return Results.Json(new { success = false, error = T(r, "Ezzel a címmel nincs regisztráció.", "There is no registration with this address.") }, Json);
                }
                light.Otp = s.NewOtp();
                s.SendMail(light.Email, T(r, "Egyszer használatos jelszó", "One-time password"), T(r, $"Az egyszer használatos jelszó: {light.Otp}", $"Your one-time password: {light.Otp}"));
                return Results.Json(new { success = true }, Json);
            });
            api.MapPost("/melleno/purchasechangepassword", (HttpRequest r, JsonObject body) =>
            {
                var light = s.Light((string)body?["email"], 0);
                var password = (string)body?["newpassword"];
                if (light == null || light.Otp == null || light.Otp != ((string)body?["otp"])?.Trim())
                {
                    return Results.Json(new { success = false, error = T(r, "Hibás egyszer használatos jelszó.", "Wrong one-time password.") }, Json);
                }
                if (string.IsNullOrEmpty(password))
                {
                    return Results.Json(new { success = false, error = T(r, "Az új jelszó kötelező.", "The new password is required.") }, Json);
                }
                light.Password = password;
                light.Active = true;
                light.Otp = null;
                return Results.Json(new { success = true }, Json);
            });

            // ---- products and purchases ----
            api.MapGet("/melleno/purchaseproduct/{cid}", (HttpRequest r, string cid) =>
            {
                var f = s.Firm(cid);
                if (f == null)
                {
                    return NoFirm(r);
                }
                return Results.Json(new { list = Products(s, f).Select(p => new { storeid = p.Storeid, productname = L(r, p.Name), Name = L(r, p.Name) }) }, Json);
            });
            api.MapPost("/melleno/purchaseproduct/{cid}", (HttpRequest r, string cid, JsonObject body) =>
            {
                var f = s.Firm(cid);
                var username = (string)body?["username"];
                var usertype = (int?)body?["usertype"] ?? -1;
                var product = f == null ? null : Products(s, f).FirstOrDefault(p => p.Storeid == (string)body?["storeid"]);
                if (product == null)
                {
                    return Results.Json(new { success = false, error = T(r, "Ez a termék ehhez a céghez nem vásárolható.", "This product cannot be bought for this company.") }, Json);
                }
                var known = usertype < 0 ? s.Data.Users.Any(u => u.Username == username) : s.Light(username, usertype)?.Active == true;
                if (!known)
                {
                    return Results.Json(new { success = false, error = T(r, "Ismeretlen felhasználó.", "Unknown user.") }, Json);
                }
                var purchase = s.AddPurchase(username, usertype, product.Storeid, f.Cid);
                s.SendMail(usertype < 0 ? s.Data.Users.First(u => u.Username == username).Email : username, T(r, "Vásárlás visszaigazolása", "Purchase confirmation"),
                    $"{L(r, product.Name)} - {f.Name} (#{purchase.Id})");
                return Results.Json(new { success = true, productlist = new { list = s.PurchasesOf(username, usertype).Select(p => PurchasedProduct(s, r, p)) } }, Json);
            });
            api.MapGet("/melleno/purchase/{cid?}", (HttpRequest r, string cid) =>
            {
                var f = cid == null ? null : s.Firm(cid);
                var list = s.PurchasesOf(Q(r, "username"), r.Query.ContainsKey("usertype") ? QInt(r, "usertype") : -1).Where(p => cid == null || p.Cid == f?.Cid);
                return Results.Json(new { list = list.Select(p => PurchasedProduct(s, r, p)) }, Json);
            });
            api.MapGet("/melleno/purchasedocument/{id:int}/{index}", (HttpRequest r, int id, string index) =>
            {
                var purchase = s.PurchaseById(id);
                if (purchase == null)
                {
                    return Results.NotFound();
                }
                if (DateTime.Now - purchase.Created < Store.PurchaseReadyAfter)
                {
                    return Refuse(r, "A dokumentum még készül.", "The document is still being prepared.");
                }
                if (DateTime.Now > purchase.Created.AddDays(Store.PurchaseValidDays))
                {
                    return Refuse(r, "A vásárolt dokumentum már nem érhető el.", "The purchased document is no longer available.");
                }
                var file = PurchaseFiles(s, r, purchase).FirstOrDefault(x => x.Index == index);
                if (file == null)
                {
                    return Results.NotFound();
                }
                return Results.Json(new { FileContent = file.Content, FileName = file.Name + "." + file.Extension }, Json);
            });
            return app;
        }

        // ---- request helpers ----

        static string Q(HttpRequest r, string key)
        {
            return r.Query.TryGetValue(key, out var v) ? v.ToString() : "";
        }

        static int QInt(HttpRequest r, string key)
        {
            return int.TryParse(Q(r, key), out var n) ? n : 0;
        }

        static bool QBool(HttpRequest r, string key)
        {
            return string.Equals(Q(r, key), "true", StringComparison.OrdinalIgnoreCase);
        }

        public static string Lang(HttpRequest r)
        {
            var lang = r.Headers.AcceptLanguage.ToString();
            return lang.StartsWith("en") || lang.StartsWith("de") ? "en" : "hu";
        }

        static string T(HttpRequest r, string hu, string en)
        {
            return Lang(r) == "en" ? en : hu;
        }

        static string L(HttpRequest r, Dictionary<string, string> texts)
        {
            if (texts == null)
            {
                return null;
            }
            return texts.TryGetValue(Lang(r), out var t) ? t : texts.Values.FirstOrDefault();
        }

        static bool Basic(HttpRequest r, out string user, out string password)
        {
            user = password = null;
            var header = r.Headers.Authorization.ToString();
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            try
            {
                var text = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                var colon = text.IndexOf(':');
                if (colon < 0)
                {
                    return false;
                }
                user = text.Substring(0, colon);
                password = text.Substring(colon + 1);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        static string Token(HttpRequest r)
        {
            var header = r.Headers.Authorization.ToString();
            return header.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase) ? header.Substring(6).Trim() : "";
        }

        /// <summary>The signed-in user of a Bearer token; bad is set when a token is given but unknown.</summary>
        static Account User(Store s, HttpRequest r, out bool bad)
        {
            var token = Token(r);
            var user = token == "" ? null : s.ByToken(token);
            bad = token != "" && user == null;
            return user;
        }

        static IResult Unauthorized(HttpRequest r, string text)
        {
            return Results.Json(new { valid = false, text = text ?? T(r, "Jelentkezzen be!", "Please sign in!") }, Json, statusCode: 401);
        }

        static IResult Refuse(HttpRequest r, string hu, string en)
        {
            return Results.Json(new { valid = false, text = T(r, hu, en) }, Json);
        }

        static IResult NoRight(HttpRequest r)
        {
            return Refuse(r, "Ehhez a szolgáltatáshoz nincs előfizetése.", "Your subscription does not include this service.");
        }

        static IResult NoFirm(HttpRequest r)
        {
            return Refuse(r, "Nincs ilyen cég.", "No such company.");
        }

        static IResult Html(string html)
        {
            return Results.Content(html, "text/html; charset=utf-8");
        }

        /// <summary>Common gate of the company sections: signed in, company known, right held.</summary>
        static IResult Section(Store s, HttpRequest r, string cid, string right, Func<Account, Firm, object> answer)
        {
            var user = User(s, r, out _);
            if (user == null)
            {
                return Unauthorized(r, null);
            }
            var f = s.Firm(cid);
            if (f == null)
            {
                return NoFirm(r);
            }
            if (right != null && !user.Rights.Contains(right))
            {
                return NoRight(r);
            }
            Visit(user, f);
            return Results.Json(answer(user, f), Json);
        }

        static void Visit(Account user, Firm f)
        {
            if (user == null)
            {
                return;
            }
            lock (user.Browsing)
            {
                user.Browsing.Remove(f.Cid);
                user.Browsing.Add(f.Cid);
            }
        }

        static string PublicLink(HttpRequest r, Firm f)
        {
            return $"{r.Scheme}://{r.Host}/ceg/{f.Cid}";
        }

        // ---- answers built from the data ----

        static object ListaElem(Firm f)
        {
            return new
            {
                CID = f.Cid, HosszuNev = f.Name, RovidNev = f.ShortName, Szekhely = f.Seat, AllapotKod = f.Status, AllapotSzoveg = f.StatusText,
                Cegjegyzekszam = f.Regnum, Adoszam = f.Taxnum, AlapitasDatuma = f.Founded
            };
        }

        static object SearchResult(List<Firm> exact, List<Firm> similar, int start, int max)
        {
            object Page(List<Firm> list) => new
            {
                total_found = list.Count,
                list = list.OrderBy(f => f.Name).Skip(start).Take(max > 0 ? max : list.Count).Select(ListaElem)
            };
            return new { exact = Page(exact), similar = Page(similar) };
        }

        /// <summary>A person and the company of their first current link, with its revenue in the answer's year.</summary>
        static object PersonElement(Store s, Person p, int year)
        {
            var link = s.LinksOf(p.Id.ToString()).OrderBy(l => l.Until != null).FirstOrDefault();
            var f = link == null ? null : s.Firm(link.To);
            return new
            {
                ID = p.Id, Name = p.Name, NameOfMother = p.Mother, Addresses = p.Addresses, DateOfBirth = p.Born,
                Company = f == null ? null : new
                {
                    ID = f.Cid, Name = f.ShortName, FullName = f.Name, RegNum = f.Regnum,
                    Turnover = f.Financials.Where(x => x.Year == year).Select(x => x.Revenue).FirstOrDefault(), Addresses = new List<string> { f.Seat }
                }
            };
        }

        static IEnumerable<Link> Managers(Store s, Firm f)
        {
            return s.Data.Links.Where(l => l.To == f.Cid && l.Role == "manager" && l.Until == null);
        }

        /// <summary>Hungarian number format with a plain space between thousands.</summary>
        public static readonly NumberFormatInfo Hu = new NumberFormatInfo { NumberGroupSeparator = " ", NumberDecimalSeparator = "," };

        public static string Money(long thousands)
        {
            return thousands.ToString("#,0", Hu) + " e Ft";
        }

        static string Trend(long current, long previous)
        {
            if (previous == 0)
            {
                return "";
            }
            return ((current - previous) * 100.0 / Math.Abs(previous)).ToString("0.0", Hu) + "%";
        }

        static object Alapadatok(Store s, Firm f)
        {
            var last = f.Financials.OrderBy(x => x.Year).LastOrDefault();
            return new
            {
                nev = f.Name, adoszam = f.Taxnum, adoszam_allapot = f.TaxState ?? "", regnum = f.Regnum, alapitas_datuma = f.Founded,
                cegallapot = new { megnevezes = f.StatusText, szinezes = f.Coloring }, fotev = f.MainActivity,
                letszam = last == null ? null : last.Staff + " fő", jogelod = f.Predecessor, jogutod = f.Successor,
                eltiltott_szemely = s.Data.Links.Where(l => l.To == f.Cid && l.Until == null).Any(l => s.Person(l.From)?.Banned == true)
            };
        }

        static JsonObject Report(Store s, HttpRequest r, Firm f, Account user, bool analysis)
        {
            var rep = f.Rating?.DeepClone().AsObject() ?? new JsonObject();
            var fin = f.Financials.OrderBy(x => x.Year).ToList();
            var last = fin.LastOrDefault();
            var prev = fin.Count > 1 ? fin[fin.Count - 2] : null;
            var now = DateTime.Now;
            bool Recent(string date) => Store.ParseDate(date) > now.AddYears(-2);
            bool Current(Event e) => e.Until == null || Store.ParseDate(e.Until) > now;

            var owners = s.Data.Links.Where(l => l.To == f.Cid && l.Role == "owner" && l.Until == null).ToList();
            var managers = Managers(s, f).ToList();
            string Mother(string id) => s.Person(id)?.Mother;
            var ultimate = s.UltimateOwners(f.Cid);
            var rows = new List<(string, Func<Financial, long>)>
            {
                (T(r, "Nettó árbevétel", "Net revenue"), x => x.Revenue), (T(r, "Adózás előtti eredmény", "Profit before tax"), x => x.Profit),
                (T(r, "Saját tőke", "Equity"), x => x.Equity), (T(r, "Jegyzett tőke", "Registered capital"), x => x.Capital), (T(r, "Létszám (fő)", "Staff"), x => x.Staff)
            };
            var table = new List<object> { new { cells = new[] { "" }.Concat(fin.Select(x => x.Year.ToString())).Select(t => new { text = t }) } };
            table.AddRange(rows.Select(row => new { cells = new[] { row.Item1 }.Concat(fin.Select(x => row.Item2(x).ToString("#,0", Hu))).Select(t => new { text = t }) }));
            var connected = s.Data.Links.Where(l => l.To == f.Cid).SelectMany(l => s.LinksOf(l.From)).Select(l => l.To).Where(c => c != f.Cid).Distinct().Select(s.Firm).Where(x => x != null).ToList();
            var fields = new Dictionary<string, object>
            {
                ["alapadatok"] = Alapadatok(s, f),
                ["tulajvez"] = new
                {
                    tulajdonosok = owners.Select(l => new
                    {
                        nev = s.NodeName(l.From), anyjaneve = Mother(l.From), szavazati_jog_merteke = l.Share + "%", befolyas_merteke = l.Share > 50 ? T(r, "többségi befolyás", "majority control") : null,
                        befolyas_merteke_datum = l.Since, kapcs_halo = l.From, ceg_riport = s.Firm(l.From)?.Cid, szem_kapcs_halo = s.Person(l.From) != null ? l.From : null
                    }),
                    cegjog = managers.Select(l => new { nev = s.NodeName(l.From), anyjaneve = Mother(l.From), szemely_tisztseg_tipus = T(r, "ügyvezető (önálló)", "managing director (sole)"), szem_kapcs_halo = l.From, kapcs_halo = l.From }),
                    zrttulajdonosok = rep["zrttulajdonosok"]?.DeepClone() ?? new JsonArray()
                },
                ["vtulaj"] = ultimate.Select(u => new
                {
                    azon = u.Key.Id, nev = u.Key.Name, nev_rovid = u.Key.Name, anyja = u.Key.Mother, cim = u.Key.Addresses.FirstOrDefault(), orsz = "Magyarország", szemely = true, vegso = true,
                    bef = (u.Value * 100).ToString("0.00", Hu) + "%",
                    kozv_bef = owners.Any(o => o.From == u.Key.Id.ToString()) ? T(r, "közvetlen", "direct") : T(r, "közvetett", "indirect"),
                    pontos = true, kapcs_halo = u.Key.Id.ToString(), szem_kapcs_halo = u.Key.Id.ToString(), tablazat = 1
                }),
                ["penzugy"] = last == null ? null : new
                {
                    arbevetel = new { ev = last.Year, ertek = Money(last.Revenue), tendencia = prev == null ? "" : Trend(last.Revenue, prev.Revenue) },
                    aeeredmeny = new { ev = last.Year, ertek = Money(last.Profit), tendencia = prev == null ? "" : Trend(last.Profit, prev.Profit) },
                    tablazat = new { cells = table }
                },
                ["letszam"] = fin.ToDictionary(x => x.Year.ToString(), x => x.Staff),
                ["pozneg"] = new
                {
                    vanpozitiv = f.Events.Any(e => e.Kind == "pozitiv"), vannegativ = f.Events.Any(e => e.Kind == "negativ"),
                    pozitiv_hatalyos = f.Events.Where(e => e.Kind == "pozitiv" && Current(e)).Select(e => e.Title),
                    pozitiv_ketev = f.Events.Where(e => e.Kind == "pozitiv" && Recent(e.Date)).Select(e => e.Title),
                    negativ_hatalyos = f.Events.Where(e => e.Kind == "negativ" && Current(e)).Select(e => e.Title),
                    negativ_ketev = f.Events.Where(e => e.Kind == "negativ" && Recent(e.Date)).Select(e => e.Title),
                    egyeb_ketev = f.Events.Where(e => e.Kind == "semleges" && Recent(e.Date)).Select(e => e.Title),
                    poz_info = T(r, "Pozitív információk az elmúlt két évből", "Positive information from the last two years"),
                    neg_info = T(r, "Negatív információk az elmúlt két évből", "Negative information from the last two years")
                },
                ["egyeb_info"] = new
                {
                    tul_valt = s.Data.Links.Any(l => l.To == f.Cid && l.Role == "owner" && (Recent(l.Since) || Recent(l.Until))),
                    fotev_valt = f.Sections.Where(x => x.Rowid == 9).SelectMany(x => x.Entries).Any(e => e.From != f.Founded && Recent(e.From)),
                    cim_valt = f.Sections.Where(x => x.Rowid == 5).SelectMany(x => x.Entries).Any(e => e.From != f.Founded && Recent(e.From)),
                    kapcs_szam = connected.Count,
                    kapcs_elj = connected.Count(c => c.Events.Any(e => e.Kind == "negativ" && Current(e)))
                },
            };
            if (analysis)
            {
                foreach (var item in f.Analysis ?? new JsonObject())
                {
                    fields[item.Key] = item.Value?.DeepClone();
                }
                fields["kapcsolat"] = new { nev = f.Name, tel = f.Phones.FirstOrDefault(), email = f.Emails.FirstOrDefault(), web = f.Web };
                fields["kapcsvall"] = new { tulaj = owners.Count, cgjog = managers.Count, ceg = new { nev = f.Name, ado = f.Taxnum, cegazon = f.Cid } };
            }
            foreach (var field in fields)
            {
                rep[field.Key] = field.Value as JsonNode ?? JsonSerializer.SerializeToNode(field.Value, Json);
            }
            var locked = new List<string>();
            if (!user.Rights.Contains("CegRiport") && !(analysis && user.Rights.Contains("CegElemzes")))
            {
                locked.AddRange(ReportTokens);
                foreach (var key in new[] { "kockazat", "kerhitel", "quickreport", "stability", "esg", "exportkepessegi", "vtulaj", "pozneg" })
                {
                    rep.Remove(key);
                }
                rep.Remove("letszam");
                rep["penzugy"]?.AsObject().Remove("tablazat");
                rep["penzugy"]?["arbevetel"]?.AsObject().Remove("tendencia");
                rep["penzugy"]?["aeeredmeny"]?.AsObject().Remove("tendencia");
                rep["tulajvez"]?.AsObject().Remove("zrttulajdonosok");
                foreach (var owner in rep["tulajvez"]?["tulajdonosok"]?.AsArray() ?? new JsonArray())
                {
                    owner.AsObject().Remove("szavazati_jog_merteke");
                    owner.AsObject().Remove("befolyas_merteke");
                }
            }
            rep["nincsjog"] = JsonSerializer.SerializeToNode(locked, Json);
            return rep;
        }

        static IResult Register(Store s, HttpRequest r, string rest, string right, bool currentOnly)
        {
            var parts = (rest ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
            var dates = parts.Skip(1).Select(Store.ParseDate).Where(d => d != null).ToList();
            var order = parts.Skip(1).FirstOrDefault(p => p == "sub" || p == "def" || p == "text") ?? "sub";
            return Section(s, r, parts.FirstOrDefault(), right, (u, f) =>
            {
                DateTime? from = dates.Count > 0 ? dates[0] : null, to = dates.Count > 1 ? dates[1] : null;
                var rovatok = new List<object>();
                foreach (var section in f.Sections.OrderBy(x => x.Rowid))
                {
                    var entries = section.Entries.Where(e => (!currentOnly || e.To == null)
                        && (from == null || Store.ParseDate(e.From) >= from) && (to == null || Store.ParseDate(e.From) <= to));
                    entries = order == "def" ? entries.OrderBy(e => Store.ParseDate(e.From)) : order == "text" ? entries.OrderBy(e => e.Text) : entries;
                    var list = entries.Select(e => new { id = e.Id, blocks = new[] { Block(r, e) } }).ToList();
                    if (list.Count > 0)
                    {
                        rovatok.Add(new { rowid = section.Rowid, id = section.Id, title = section.Title, hideTitle = false, subtitles = new object[0], alrovatok = list });
                    }
                }
                return new
                {
                    title = currentOnly ? T(r, "Cégkivonat", "Certificate of incorporation") : T(r, "Cégtörténet", "Company history"),
                    subtitles = new[] { new { index = 1, text = currentOnly ? T(r, "Hatályos adatok", "Current data") : T(r, "Hatályos és törölt adatok", "Current and deleted data") } },
                    header = new { companyname = f.Name, headquarters = f.Seat, taxnum = f.Taxnum, regnum = f.Regnum },
                    sortenabled = !currentOnly,
                    rovatok,
                    footer = new { copyright = "© Melleno", querytime = DateTime.Now.ToString("yyyy.MM.dd HH:mm"), gazettedate = s.UpdateTime.ToString("yyyy.MM.dd"), updatetime = s.UpdateTime.ToString("yyyy.MM.dd") }
                };
            });
        }

        /// <summary>One register entry as a text block; the share and the publication date carry the attributes the app can hide.</summary>
        static object Block(HttpRequest r, Entry e)
        {
            var text = e.Text;
            var attributes = new List<object>();
            if (e.Share != null)
            {
                var part = T(r, " Tulajdoni hányad: ", " Share: ") + e.Share;
                attributes.Add(new { index = text.Length, length = part.Length, bold = false, italic = false, data_type = "ownershipPercentages" });
                text += part;
            }
            text += T(r, " Bejegyzés kelte: ", " Registered: ") + e.From + (e.To != null ? T(r, " Törlés kelte: ", " Deleted: ") + e.To : "");
            if (e.Published != null)
            {
                var part = T(r, " Közzétéve: ", " Published: ") + e.Published;
                attributes.Add(new { index = text.Length, length = part.Length, bold = false, italic = e.To != null, data_type = "publicationDate" });
                text += part;
            }
            return new { text, align = "left", indented = false, attributes };
        }

        /// <summary>
        /// A balance sheet or register document. The app reads a refusal of a download from the
        /// file's content (it opens whatever else comes), so a refusal is sent there.
        /// </summary>
        static IResult Document(Store s, HttpRequest r, Firm f, string right, Func<Firm, FileEntry> pick)
        {
            var user = User(s, r, out _);
            if (user == null)
            {
                return Unauthorized(r, null);
            }
            var entry = f == null ? null : pick(f);
            var content = entry == null ? null : s.ReadFile(entry.File);
            var text = !user.Rights.Contains(right) ? T(r, "Ehhez a szolgáltatáshoz nincs előfizetése.", "Your subscription does not include this service.")
                : entry == null ? T(r, "Nincs ilyen dokumentum.", "No such document.")
                : content == null ? T(r, "A fájl nem található.", "The file was not found.") : null;
            if (text != null)
            {
                return Results.Json(new { FileContent = JsonSerializer.SerializeToUtf8Bytes(new { valid = false, text }, Json), FileName = "refusal.json" }, Json);
            }
            Visit(user, f);
            return Results.Json(new { FileContent = content, FileName = entry.Title + "." + entry.Extension }, Json);
        }

        static IEnumerable<Product> Products(Store s, Firm f)
        {
            return s.Data.Products.Where(p => p.Source != "balance" || f.Balances.Count > 0);
        }

        class PurchaseFile
        {
            public string Index;
            public string Display;
            public string Name;
            public string Extension;
            public byte[] Content;
        }

        static List<PurchaseFile> PurchaseFiles(Store s, HttpRequest r, Purchase purchase)
        {
            var f = s.Firm(purchase.Cid);
            var product = s.Data.Products.First(p => p.Storeid == purchase.Storeid);
            switch (product.Source)
            {
                case "balance":
                    return f.Balances.Select((b, i) => new PurchaseFile { Index = i.ToString(), Display = b.Title, Name = Path.GetFileNameWithoutExtension(b.File), Extension = b.Extension, Content = s.ReadFile(b.File) }).ToList();
                case "incorporation":
                    return new List<PurchaseFile> { new PurchaseFile { Index = "0", Display = L(r, product.Name), Name = "cegkivonat_" + f.Cid, Extension = "html", Content = Encoding.UTF8.GetBytes(HtmlBuilder.Extract(f, Lang(r))) } };
                default:
                    return new List<PurchaseFile> { new PurchaseFile { Index = "0", Display = L(r, product.Name), Name = "cegriport_" + f.Cid, Extension = "html", Content = Encoding.UTF8.GetBytes(HtmlBuilder.Report(s, f, Lang(r), true)) } };
            }
        }

        static object PurchasedProduct(Store s, HttpRequest r, Purchase p)
        {
            var done = DateTime.Now - p.Created >= Store.PurchaseReadyAfter;
            var files = done ? PurchaseFiles(s, r, p) : new List<PurchaseFile>();
            var size = files.Sum(x => x.Content?.Length ?? 0);
            string Display(int bytes) => Math.Max(1, (bytes + 1023) / 1024) + " KB";
            return new
            {
                purchaseid = p.Id, storeid = p.Storeid, productname = L(r, s.Data.Products.First(x => x.Storeid == p.Storeid).Name), companyname = s.Firm(p.Cid)?.Name,
                date = p.Created.ToString("yyyy.MM.dd HH:mm"), status = done ? "done" : "pending", valid = DateTime.Now <= p.Created.AddDays(Store.PurchaseValidDays),
                productsize = size, productdisplaysize = done ? Display(size) : null,
                productlist = files.Select(x => new { file_index = x.Index, displayname = x.Display, filename = x.Name, extension = x.Extension, size = x.Content?.Length ?? 0, displaysize = Display(x.Content?.Length ?? 0) })
            };
        }
    }
}
