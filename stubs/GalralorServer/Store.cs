// Stand-in for the company-data REST service (the server behind GalralorApiClient): its data
// store. Accounts, tokens, companies, people, messages, products and purchases, loaded from
// data.json; files under files/. Everything a test changes lives in memory only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GalralorServer
{
    public class Account
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Firmname { get; set; }
        public string Regnum { get; set; }
        public string Headquarters { get; set; }
        public string FirmPhone { get; set; }
        public string FirmEmail { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public List<string> Rights { get; set; } = new List<string>();
        public List<string> Favourites = new List<string>();
        public List<string> Watchlist = new List<string>();
        public List<string> Browsing = new List<string>();
        public List<int> Accepted = new List<int>();
    }

    public class LightAccount
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public int Type { get; set; }
        public bool Active { get; set; } = true;
        public string Otp;
    }

    public class Message
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Show { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? ValidTo { get; set; }
        public Dictionary<string, string> Title { get; set; }
        public Dictionary<string, string> Desc { get; set; }
        public Dictionary<string, string> Html { get; set; }
    }

    public class Product
    {
        public string Storeid { get; set; }
        public Dictionary<string, string> Name { get; set; }
        public string Source { get; set; }
    }

    public class Financial
    {
        public int Year { get; set; }
        public long Revenue { get; set; }
        public long Profit { get; set; }
        public long Equity { get; set; }
        public long Capital { get; set; }
        public int Staff { get; set; }
    }

    public class Event
    {
        public string Date { get; set; }
        public string Kind { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Amount { get; set; }
        public string Due { get; set; }
        public string Until { get; set; }
        public string Details { get; set; }
    }

    public class Entry
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Share { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Published { get; set; }
    }

    public class Section
    {
        public int Rowid { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }
        public List<Entry> Entries { get; set; } = new List<Entry>();
    }

    public class FileEntry
    {
        public string Key { get; set; }
        public string Type { get; set; }
        public string Datum { get; set; }
        public string Beadas { get; set; }
        public string Title { get; set; }
        public string Extension { get; set; }
        public string Info { get; set; }
        public string Megjelenes { get; set; }
        public string File { get; set; }
    }

    public class Firm
    {
        public string Cid { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Regnum { get; set; }
        public string Taxnum { get; set; }
        public string TaxState { get; set; }
        public string Seat { get; set; }
        public string Founded { get; set; }
        public string Ceased { get; set; }
        public int Status { get; set; }
        public string StatusText { get; set; }
        public string Coloring { get; set; }
        public string MainActivity { get; set; }
        public string Predecessor { get; set; }
        public string Successor { get; set; }
        public string Capital { get; set; }
        public int Sites { get; set; }
        public string Web { get; set; }
        public List<string> Phones { get; set; } = new List<string>();
        public List<string> Faxes { get; set; } = new List<string>();
        public List<string> Emails { get; set; } = new List<string>();
        public List<Financial> Financials { get; set; } = new List<Financial>();
        public JsonObject Rating { get; set; }
        public JsonObject Analysis { get; set; }
        public List<Event> Events { get; set; } = new List<Event>();
        public List<Section> Sections { get; set; } = new List<Section>();
        public List<FileEntry> Balances { get; set; } = new List<FileEntry>();
        public List<FileEntry> Documents { get; set; } = new List<FileEntry>();

        public bool IsCeased => Ceased != null;
        public string FormCode => Cid.Length >= 4 ? Cid.Substring(2, 2) : "";
    }

    public class Person
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Mother { get; set; }
        public string Born { get; set; }
        public List<string> Addresses { get; set; } = new List<string>();
        public bool Banned { get; set; }
    }

    public class Link
    {
        public string From { get; set; }
        public string To { get; set; }
        public string Role { get; set; }
        public double Share { get; set; }
        public string Since { get; set; }
        public string Until { get; set; }
    }

    public class Purchase
    {
        public int Id;
        public string Username;
        public int Usertype;
        public string Storeid;
        public string Cid;
        public DateTime Created;
    }

    public class Data
    {
        public List<Account> Users { get; set; } = new List<Account>();
        public List<LightAccount> LightUsers { get; set; } = new List<LightAccount>();
        public List<Message> Messages { get; set; } = new List<Message>();
        public List<Product> Products { get; set; } = new List<Product>();
        public List<Firm> Companies { get; set; } = new List<Firm>();
        public List<Person> People { get; set; } = new List<Person>();
        public List<Link> Links { get; set; } = new List<Link>();
    }

    public class Store
    {
        public static readonly TimeSpan PurchaseReadyAfter = TimeSpan.FromSeconds(2);
        public const int PurchaseValidDays = 30;

        public Data Data;
        public string FilesDir;
        public DateTime UpdateTime;
        /// <summary>Every "e-mail" the server sent, newest last (also printed to the console).</summary>
        public List<string> Mails = new List<string>();
        public List<Purchase> Purchases = new List<Purchase>();
        public List<string> Offers = new List<string>();
        readonly Dictionary<string, Account> _tokens = new Dictionary<string, Account>();
        readonly Dictionary<string, HashSet<int>> _shownToDevice = new Dictionary<string, HashSet<int>>();
        readonly object _lock = new object();
        readonly Random _random = new Random();

        public Store(string dir)
        {
            var file = Path.Combine(dir, "data.json");
            Data = JsonSerializer.Deserialize<Data>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            FilesDir = Path.Combine(dir, "files");
            UpdateTime = File.GetLastWriteTimeUtc(file);
        }

        /// <summary>Adds a full account holding the given rights (a subscription); for tests.</summary>
        public Account AddSubscriber(string user, string password, IEnumerable<string> rights)
        {
            lock (_lock)
            {
                var account = new Account { Username = user, Password = password, Name = user, Email = user + "@pelda.example", Rights = rights.ToList() };
                Data.Users.Add(account);
                return account;
            }
        }

        public void SendMail(string to, string subject, string body)
        {
            var mail = $"To: {to}\nSubject: {subject}\n\n{body}";
            lock (_lock)
            {
                Mails.Add(mail);
            }
            Console.WriteLine("---- e-mail ----\n" + mail + "\n----------------");
        }

        // ---- accounts and tokens ----

        public Account CheckPassword(string user, string password)
        {
            return Data.Users.FirstOrDefault(u => u.Username == user && u.Password == password);
        }

        public string NewToken(Account account)
        {
            var token = Guid.NewGuid().ToString("N");
            lock (_lock)
            {
                _tokens[token] = account;
            }
            return token;
        }

        public Account ByToken(string token)
        {
            lock (_lock)
            {
                return token != null && _tokens.TryGetValue(token, out var a) ? a : null;
            }
        }

        public void DropToken(string token)
        {
            lock (_lock)
            {
                _tokens.Remove(token);
            }
        }

        public LightAccount Light(string email, int type)
        {
            return Data.LightUsers.FirstOrDefault(l => string.Equals(l.Email, email, StringComparison.OrdinalIgnoreCase) && l.Type == type);
        }

        public LightAccount AddLight(string email, string password, int type, bool active)
        {
            lock (_lock)
            {
                var light = new LightAccount { Email = email, Password = password, Type = type, Active = active };
                Data.LightUsers.Add(light);
                return light;
            }
        }

        public string NewOtp()
        {
            lock (_lock)
            {
                return _random.Next(100000, 1000000).ToString();
            }
        }

        public bool FirstShowToDevice(string deviceId, int messageId)
        {
            lock (_lock)
            {
                if (!_shownToDevice.TryGetValue(deviceId ?? "", out var set))
                {
                    set = _shownToDevice[deviceId ?? ""] = new HashSet<int>();
                }
                return set.Add(messageId);
            }
        }

        // ---- companies and people ----

        public Firm Firm(string cid)
        {
            if (cid == null)
            {
                return null;
            }
            var firm = Data.Companies.FirstOrDefault(c => c.Cid == cid);
            if (firm == null && long.TryParse(cid, out var n))
            {
                firm = Data.Companies.FirstOrDefault(c => long.TryParse(c.Cid, out var m) && m == n);
            }
            return firm;
        }

        public Person Person(string id)
        {
            return int.TryParse(id, out var n) ? Data.People.FirstOrDefault(p => p.Id == n) : null;
        }

        public string NodeName(string id)
        {
            var firm = Firm(id);
            if (firm != null)
            {
                return firm.ShortName ?? firm.Name;
            }
            return Person(id)?.Name ?? id;
        }

        public static bool IsCurrent(Link link, DateTime? at = null)
        {
            if (at == null)
            {
                return link.Until == null;
            }
            return ParseDate(link.Since) <= at && (link.Until == null || ParseDate(link.Until) > at);
        }

        public IEnumerable<Link> LinksOf(string id)
        {
            return Data.Links.Where(l => l.From == id || l.To == id);
        }

        public List<string> FormerNames(Firm firm)
        {
            return firm.Sections.Where(s => s.Rowid == 2 || s.Rowid == 3).SelectMany(s => s.Entries).Where(e => e.To != null).Select(e => e.Text).ToList();
        }

        /// <summary>Ultimate owners: people at the end of ownership chains, with their combined share.</summary>
        public Dictionary<Person, double> UltimateOwners(string cid)
        {
            var result = new Dictionary<Person, double>();
            Walk(cid, 1.0, new HashSet<string>(), result);
            return result;
        }

        void Walk(string cid, double factor, HashSet<string> seen, Dictionary<Person, double> result)
        {
            if (!seen.Add(cid))
            {
                return;
            }
            foreach (var link in Data.Links.Where(l => l.To == cid && l.Role == "owner" && l.Until == null))
            {
                var share = factor * link.Share / 100.0;
                var person = Person(link.From);
                if (person != null)
                {
                    result[person] = (result.TryGetValue(person, out var s) ? s : 0) + share;
                }
                else
                {
                    Walk(link.From, share, seen, result);
                }
            }
        }

        // ---- searches ----

        public static string Norm(string s)
        {
            if (s == null)
            {
                return "";
            }
            var d = s.Normalize(NormalizationForm.FormD);
            return new string(d.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).ToLowerInvariant();
        }

        public static string Digits(string s)
        {
            return new string((s ?? "").Where(char.IsDigit).ToArray());
        }

        public static string[] Words(string s)
        {
            return Norm(s).Split(new[] { ' ', ',', '.', '-' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Number of query words found in the company's names (all of them = exact hit).</summary>
        public int NameHits(Firm firm, string[] words, bool alsoFormerNames)
        {
            var names = Words(firm.Name + " " + firm.ShortName + (alsoFormerNames ? " " + string.Join(" ", FormerNames(firm)) : ""));
            return words.Count(w => names.Any(n => n.StartsWith(w)));
        }

        public bool IdMatch(Firm firm, string query)
        {
            var digits = Digits(query);
            if (digits.Length == 0 || digits.Length != query.Trim().Length)
            {
                return false;
            }
            return (long.TryParse(firm.Cid, out var a) && long.TryParse(digits, out var b) && a == b)
                || Digits(firm.Regnum) == digits
                || Digits(firm.Taxnum).StartsWith(digits) && digits.Length >= 8;
        }

        public List<Person> FindPeople(string name, string mother, string birthday, string city)
        {
            IEnumerable<Person> people = Data.People;
            if (!string.IsNullOrWhiteSpace(name))
            {
                if (int.TryParse(name.Trim(), out var id))
                {
                    people = people.Where(p => p.Id == id);
                }
                else
                {
                    var words = Words(name);
                    people = people.Where(p => words.All(w => Norm(p.Name).Contains(w)));
                }
            }
            if (!string.IsNullOrWhiteSpace(mother))
            {
                var words = Words(mother);
                people = people.Where(p => words.All(w => Norm(p.Mother).Contains(w)));
            }
            if (!string.IsNullOrWhiteSpace(birthday))
            {
                people = people.Where(p => Digits(p.Born) == Digits(birthday));
            }
            if (!string.IsNullOrWhiteSpace(city))
            {
                people = people.Where(p => p.Addresses.Any(a => Norm(a).Contains(Norm(city.Trim()))));
            }
            return people.OrderBy(p => p.Name).ToList();
        }

        // ---- purchases ----

        public Purchase AddPurchase(string username, int usertype, string storeid, string cid)
        {
            lock (_lock)
            {
                var purchase = new Purchase { Id = Purchases.Count + 1, Username = username, Usertype = usertype, Storeid = storeid, Cid = cid, Created = DateTime.Now };
                Purchases.Add(purchase);
                return purchase;
            }
        }

        public List<Purchase> PurchasesOf(string username, int usertype)
        {
            lock (_lock)
            {
                return Purchases.Where(p => string.Equals(p.Username, username, StringComparison.OrdinalIgnoreCase) && p.Usertype == usertype).OrderByDescending(p => p.Id).ToList();
            }
        }

        public Purchase PurchaseById(int id)
        {
            lock (_lock)
            {
                return Purchases.FirstOrDefault(p => p.Id == id);
            }
        }

        public byte[] ReadFile(string name)
        {
            var path = Path.Combine(FilesDir, Path.GetFileName(name));
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static DateTime? ParseDate(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            var formats = new[] { "yyyy.MM.dd", "yyyy.MM.dd.", "yyyy-MM-dd", "yyyy.M.d", "yyyy-M-d" };
            return DateTime.TryParseExact(s.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : (DateTime?)null;
        }
    }
}
