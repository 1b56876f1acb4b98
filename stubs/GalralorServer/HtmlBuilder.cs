// Stand-in for the company-data REST service: the HTML pages it serves (contact network, timeline,
// graphs, zoomed report, purchased documents, messages), built from the store's data. Network
// nodes link with "jumprd:<id>" (open that node's network) and "jumpds:<cid>" (open the company),
// the form the app's WebView Navigating handlers parse. The pages never contain the word that the
// app takes for a JSON refusal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Http;

namespace GalralorServer
{
    public static class HtmlBuilder
    {
        static readonly NumberFormatInfo Hu = ServerApp.Hu;

        public class Net
        {
            public string Center;
            public List<string> Nodes = new List<string>();
            public Dictionary<string, int> Level = new Dictionary<string, int>();
            public List<(string A, string B, string Label)> Edges = new List<(string, string, string)>();
            public int AddressLinks;
        }

        static string E(string s)
        {
            return (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        static string Page(string title, string body)
        {
            return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><meta name=\"viewport\" content=\"width=device-width, initial-scale=1\">"
                + $"<title>{E(title)}</title><style>body{{font-family:sans-serif;margin:8px;color:#222}}h1{{font-size:18px}}h2{{font-size:15px;margin-top:16px}}"
                + "table{border-collapse:collapse}td,th{border:1px solid #ccc;padding:3px 6px;font-size:13px}a{color:#1a5fb4}.neg{color:#c01c28}.poz{color:#26a269}</style></head>"
                + $"<body>{body}</body></html>";
        }

        public static string Message(string title, string html)
        {
            return Page(title, $"<h1>{E(title)}</h1>{html}");
        }

        // ---- contact network ----

        /// <summary>Nodes and edges up to two steps from the center, filtered by the app's network settings.</summary>
        public static Net Network(Store s, string center, IQueryCollection q, bool withAddresses)
        {
            bool Flag(string key) => string.Equals(q[key], "true", StringComparison.OrdinalIgnoreCase);
            var validity = q["validity"].ToString();
            var at = Store.ParseDate(q["date"]);
            var years = int.TryParse(q["year"], out var y) ? y : 0;
            bool LinkOk(Link l)
            {
                if (l.Role == "owner" && !Flag("owner") || l.Role == "manager" && !Flag("manager"))
                {
                    return false;
                }
                if (at != null)
                {
                    return Store.IsCurrent(l, at);
                }
                if (l.Until == null)
                {
                    return true;
                }
                return validity != "valid" && (years <= 0 || Store.ParseDate(l.Until) >= DateTime.Now.AddYears(-years));
            }
            bool NodeOk(string id) => id == center || !(Flag("onlyoperating") && s.Firm(id)?.IsCeased == true);

            var net = new Net { Center = center };
            void Add(string a, string b, string label, int level)
            {
                if (!NodeOk(b))
                {
                    return;
                }
                if (!net.Level.ContainsKey(b))
                {
                    net.Level[b] = level;
                    net.Nodes.Add(b);
                }
                var index = net.Edges.FindIndex(e => e.A == a && e.B == b || e.A == b && e.B == a);
                if (index < 0)
                {
                    net.Edges.Add((a, b, label));
                }
                else if (!net.Edges[index].Label.Split(", ").Contains(label))
                {
                    net.Edges[index] = (net.Edges[index].A, net.Edges[index].B, net.Edges[index].Label + ", " + label);
                }
            }
            net.Nodes.Add(center);
            net.Level[center] = 0;
            for (var i = 0; i < net.Nodes.Count; i++)
            {
                var node = net.Nodes[i];
                var level = net.Level[node];
                if (level >= 2)
                {
                    continue;
                }
                foreach (var l in s.LinksOf(node).Where(LinkOk))
                {
                    var label = (l.Role == "owner" ? "tulajdonos" : "vezető") + (l.Share > 0 ? $" {l.Share}%" : "") + (l.Until != null ? " (megszűnt)" : "");
                    Add(node, l.From == node ? l.To : l.From, label, level + 1);
                }
                var firm = s.Firm(node);
                if (firm != null && Flag("predsucc"))
                {
                    if (firm.Predecessor != null && s.Firm(firm.Predecessor) != null)
                    {
                        Add(node, s.Firm(firm.Predecessor).Cid, "jogelőd", level + 1);
                    }
                    if (firm.Successor != null && s.Firm(firm.Successor) != null)
                    {
                        Add(node, s.Firm(firm.Successor).Cid, "jogutód", level + 1);
                    }
                }
                if (level == 0 && withAddresses && Flag("addressconnections"))
                {
                    var addresses = firm != null ? new List<string> { firm.Seat } : s.Person(node).Addresses;
                    var same = s.Data.Companies.Where(c => c.Cid != node && addresses.Contains(c.Seat)).Select(c => c.Cid)
                        .Concat(s.Data.People.Where(p => p.Id.ToString() != node && p.Addresses.Any(addresses.Contains)).Select(p => p.Id.ToString())).ToList();
                    net.AddressLinks = same.Count;
                    foreach (var other in same)
                    {
                        Add(node, other, "azonos cím", 1);
                    }
                }
            }
            return net;
        }

        public static string NetworkPage(Store s, Net net, string title, bool links)
        {
            const int w = 800, h = 640, cx = 400, cy = 320;
            var pos = new Dictionary<string, (double X, double Y)> { [net.Center] = (cx, cy) };
            foreach (var level in new[] { 1, 2 })
            {
                var ring = net.Nodes.Where(n => net.Level[n] == level).ToList();
                for (var i = 0; i < ring.Count; i++)
                {
                    var angle = 2 * Math.PI * (i + 0.5 * (level - 1)) / ring.Count - Math.PI / 2;
                    pos[ring[i]] = (cx + (level == 1 ? 170 : 290) * Math.Cos(angle), cy + (level == 1 ? 150 : 270) * Math.Sin(angle));
                }
            }
            string F(double d) => d.ToString("0", CultureInfo.InvariantCulture);
            var sb = new StringBuilder();
            sb.Append($"<h1>{E(title)}: {E(s.NodeName(net.Center))}</h1>");
            sb.Append($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{w}\" height=\"{h}\" viewBox=\"0 0 {w} {h}\">");
            foreach (var (a, b, label) in net.Edges)
            {
                var (x1, y1) = pos[a];
                var (x2, y2) = pos[b];
                sb.Append($"<line x1=\"{F(x1)}\" y1=\"{F(y1)}\" x2=\"{F(x2)}\" y2=\"{F(y2)}\" stroke=\"#999\"/>");
                sb.Append($"<text x=\"{F((x1 + x2) / 2)}\" y=\"{F((y1 + y2) / 2)}\" font-size=\"10\" fill=\"#666\">{E(label)}</text>");
            }
            foreach (var node in net.Nodes)
            {
                var (x, y) = pos[node];
                var firm = s.Firm(node);
                var color = firm == null ? "#4a90d9" : firm.IsCeased ? "#9a9996" : "#f5a623";
                var shape = firm == null
                    ? $"<circle cx=\"{F(x)}\" cy=\"{F(y)}\" r=\"14\" fill=\"{color}\"/>"
                    : $"<rect x=\"{F(x - 14)}\" y=\"{F(y - 14)}\" width=\"28\" height=\"28\" fill=\"{color}\"/>";
                var name = $"<text x=\"{F(x)}\" y=\"{F(y + 28)}\" font-size=\"12\" text-anchor=\"middle\">{E(s.NodeName(node))}</text>";
                sb.Append(links && node != net.Center ? $"<a href=\"jumprd:{node}\">{shape}{name}</a>" : shape + name);
            }
            sb.Append("</svg><h2>Kapcsolatok</h2><ul>");
            foreach (var node in net.Nodes.Where(n => n != net.Center))
            {
                var firm = s.Firm(node);
                var edge = net.Edges.First(e => e.A == node || e.B == node);
                var name = links ? $"<a href=\"jumprd:{node}\">{E(s.NodeName(node))}</a>" : E(s.NodeName(node));
                var open = firm != null && links ? $" – <a href=\"jumpds:{firm.Cid}\">cégadatok</a>" : "";
                sb.Append($"<li>{name} ({E(edge.Label)}){open}</li>");
            }
            sb.Append("</ul>");
            return Page(title, sb.ToString());
        }

        // ---- timeline ----

        public static string Timeline(Store s, Firm f, DateTime? start, DateTime? end, HashSet<string> show, string lang)
        {
            bool en = lang == "en";
            var items = new List<(DateTime? Date, string Css, string Text)>
            {
                (Store.ParseDate(f.Founded), "", en ? "Founded" : "Alapítás"),
            };
            if (f.IsCeased)
            {
                items.Add((Store.ParseDate(f.Ceased), "neg", en ? "Ceased" : "Megszűnés"));
            }
            var changes = new Dictionary<int, string> { [2] = en ? "Name" : "Név", [5] = en ? "Seat" : "Székhely", [9] = en ? "Activity" : "Tevékenység" };
            foreach (var section in f.Sections.Where(x => changes.ContainsKey(x.Rowid)))
            {
                foreach (var entry in section.Entries.Where(e => e.From != f.Founded))
                {
                    items.Add((Store.ParseDate(entry.From), "", $"{changes[section.Rowid]}: {entry.Text}"));
                }
            }
            if (show.Contains("owner"))
            {
                foreach (var l in s.Data.Links.Where(l => l.To == f.Cid && l.Role == "owner"))
                {
                    items.Add((Store.ParseDate(l.Since), "", (en ? "Owner joined: " : "Tulajdonos belépése: ") + s.NodeName(l.From) + $" ({l.Share}%)"));
                    if (l.Until != null)
                    {
                        items.Add((Store.ParseDate(l.Until), "", (en ? "Owner left: " : "Tulajdonos kilépése: ") + s.NodeName(l.From)));
                    }
                }
            }
            foreach (var e in f.Events.Where(e => show.Contains(e.Kind)))
            {
                items.Add((Store.ParseDate(e.Date), e.Kind == "pozitiv" ? "poz" : "neg", e.Category + ": " + e.Title));
            }
            if (show.Contains("finance"))
            {
                foreach (var x in f.Financials)
                {
                    items.Add((new DateTime(x.Year, 12, 31), "", (en ? $"Financial year {x.Year}: revenue " : $"{x.Year}. üzleti év: árbevétel ") + ServerApp.Money(x.Revenue)
                        + (en ? ", profit before tax " : ", adózás előtti eredmény ") + ServerApp.Money(x.Profit)));
                }
            }
            var from = start ?? DateTime.MinValue;
            var to = end ?? DateTime.Now;
            var list = items.Where(i => i.Date != null && i.Date >= from && i.Date <= to).OrderBy(i => i.Date).ToList();
            var sb = new StringBuilder($"<h1>{E(en ? "Timeline" : "Idővonal")}: {E(f.ShortName ?? f.Name)}</h1>");
            if (list.Count == 0)
            {
                sb.Append($"<p>{E(en ? "No event in the chosen period." : "A választott időszakban nincs esemény.")}</p>");
            }
            sb.Append("<table>");
            foreach (var group in list.GroupBy(i => i.Date.Value.Year))
            {
                sb.Append($"<tr><th colspan=\"2\">{group.Key}</th></tr>");
                foreach (var item in group)
                {
                    sb.Append($"<tr><td>{item.Date:yyyy.MM.dd}</td><td class=\"{item.Css}\">{E(item.Text)}</td></tr>");
                }
            }
            sb.Append("</table>");
            return Page(en ? "Timeline" : "Idővonal", sb.ToString());
        }

        // ---- graphs ----

        public static string Graph(Store s, Firm f, string type, string lang)
        {
            bool en = lang == "en";
            var fin = f.Financials.OrderBy(x => x.Year).ToList();
            var years = fin.Select(x => x.Year.ToString()).ToList();
            (string, string, double[]) Series(string hu, string eng, string color, Func<Financial, double> pick) => (en ? eng : hu, color, fin.Select(pick).ToArray());
            switch (type)
            {
                case "letszamgraph":
                    return Chart(en ? "Staff" : "Létszám", years, Series("Létszám (fő)", "Staff", "#1a5fb4", x => x.Staff));
                case "arbevgraph":
                    return Chart(en ? "Net revenue" : "Nettó árbevétel", years, Series("Árbevétel (e Ft)", "Revenue (HUF thousand)", "#26a269", x => x.Revenue));
                case "tokegraph":
                    return Chart(en ? "Equity" : "Saját tőke", years, Series("Saját tőke (e Ft)", "Equity (HUF thousand)", "#c64600", x => x.Equity));
                case "arbevk":
                    return Chart(en ? "Revenue and profit before tax" : "Árbevétel és adózás előtti eredmény", years,
                        Series("Árbevétel", "Revenue", "#26a269", x => x.Revenue), Series("Adózás előtti eredmény", "Profit before tax", "#1a5fb4", x => x.Profit));
                case "tokek":
                    return Chart(en ? "Equity and registered capital" : "Saját és jegyzett tőke", years,
                        Series("Saját tőke", "Equity", "#c64600", x => x.Equity), Series("Jegyzett tőke", "Registered capital", "#613583", x => x.Capital));
                case "cegkornygraph":
                    var connected = s.Data.Links.Where(l => l.To == f.Cid).SelectMany(l => s.LinksOf(l.From)).Select(l => s.Firm(l.To)).Where(c => c != null && c != f).Distinct().ToList();
                    return Chart(en ? "Company environment" : "Cégkörnyezet", new List<string> { en ? "operating" : "működő", en ? "ceased" : "megszűnt", en ? "with negative events" : "negatív eseménnyel" },
                        (en ? "Connected companies" : "Kapcsolt cégek", "#1a5fb4", new double[] { connected.Count(c => !c.IsCeased), connected.Count(c => c.IsCeased), connected.Count(c => c.Events.Any(e => e.Kind == "negativ")) }));
                case "pmutatok":
                    var sb = new StringBuilder(Chart(en ? "Return on sales (%)" : "Árbevétel-arányos eredmény (%)", years,
                        Series("Eredmény / árbevétel", "Profit / revenue", "#26a269", x => x.Revenue == 0 ? 0 : Math.Round(x.Profit * 100.0 / x.Revenue, 1))));
                    sb.Insert(sb.ToString().LastIndexOf("</body>"), Ratios(fin, en));
                    return sb.ToString();
                default:
                    return null;
            }
        }

        static string Ratios(List<Financial> fin, bool en)
        {
            string P(double d) => d.ToString("0.0", Hu) + "%";
            var rows = new (string, Func<Financial, string>)[]
            {
                (en ? "Return on sales" : "Árbevétel-arányos eredmény", x => x.Revenue == 0 ? "-" : P(x.Profit * 100.0 / x.Revenue)),
                (en ? "Return on equity" : "Saját tőke arányos eredmény", x => x.Equity == 0 ? "-" : P(x.Profit * 100.0 / x.Equity)),
                (en ? "Equity / registered capital" : "Saját tőke / jegyzett tőke", x => x.Capital == 0 ? "-" : (x.Equity / (double)x.Capital).ToString("0.00", Hu)),
                (en ? "Revenue per employee (HUF thousand)" : "Egy főre jutó árbevétel (e Ft)", x => x.Staff == 0 ? "-" : (x.Revenue / x.Staff).ToString("#,0", Hu)),
            };
            var sb = new StringBuilder("<table><tr><th></th>" + string.Concat(fin.Select(x => $"<th>{x.Year}</th>")) + "</tr>");
            foreach (var (name, value) in rows)
            {
                sb.Append($"<tr><td>{E(name)}</td>" + string.Concat(fin.Select(x => $"<td>{value(x)}</td>")) + "</tr>");
            }
            return sb.Append("</table>").ToString();
        }

        static string Chart(string title, List<string> labels, params (string Name, string Color, double[] Values)[] series)
        {
            const int w = 360, h = 220, top = 20, bottom = 190, left = 40;
            var max = Math.Max(1, series.SelectMany(x => x.Values).Select(Math.Abs).DefaultIfEmpty(1).Max());
            var hasNegative = series.SelectMany(x => x.Values).Any(v => v < 0);
            var zero = hasNegative ? (top + bottom) / 2.0 : bottom;
            var scale = (zero - top) / max;
            var slot = (w - left - 10) / (double)Math.Max(1, labels.Count);
            var bar = slot * 0.7 / series.Length;
            string F(double d) => d.ToString("0.#", CultureInfo.InvariantCulture);
            var sb = new StringBuilder($"<h2>{E(title)}</h2><svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{w}\" height=\"{h}\">");
            sb.Append($"<line x1=\"{left}\" y1=\"{F(zero)}\" x2=\"{w - 5}\" y2=\"{F(zero)}\" stroke=\"#444\"/>");
            for (var i = 0; i < labels.Count; i++)
            {
                for (var j = 0; j < series.Length; j++)
                {
                    var v = series[j].Values[i];
                    var x = left + i * slot + slot * 0.15 + j * bar;
                    var y = v >= 0 ? zero - v * scale : zero;
                    sb.Append($"<rect x=\"{F(x)}\" y=\"{F(y)}\" width=\"{F(bar - 2)}\" height=\"{F(Math.Abs(v) * scale)}\" fill=\"{series[j].Color}\"><title>{E(series[j].Name)}: {v.ToString("#,0.#", Hu)}</title></rect>");
                }
                sb.Append($"<text x=\"{F(left + i * slot + slot / 2)}\" y=\"{h - 15}\" font-size=\"11\" text-anchor=\"middle\">{E(labels[i])}</text>");
            }
            sb.Append($"<text x=\"2\" y=\"{top}\" font-size=\"10\">{max.ToString("#,0", Hu)}</text></svg><p>");
            sb.Append(string.Join(" ", series.Select(x => $"<span style=\"color:{x.Color}\">■</span> {E(x.Name)}")));
            return Page(title, sb.Append("</p>").ToString());
        }

        // ---- documents ----

        public static string Report(Store s, Firm f, string lang, bool full)
        {
            bool en = lang == "en";
            var sb = new StringBuilder($"<h1>{E(f.Name)}</h1><table>");
            void Row(string hu, string eng, string value) => sb.Append($"<tr><th>{E(en ? eng : hu)}</th><td>{E(value)}</td></tr>");
            Row("Rövid név", "Short name", f.ShortName);
            Row("Cégjegyzékszám", "Registration number", f.Regnum);
            Row("Adószám", "Tax number", f.Taxnum);
            Row("Székhely", "Seat", f.Seat);
            Row("Alapítás", "Founded", f.Founded);
            Row("Állapot", "Status", f.StatusText);
            Row("Főtevékenység", "Main activity", f.MainActivity);
            Row("Jegyzett tőke", "Registered capital", f.Capital);
            if (f.Predecessor != null)
            {
                Row("Jogelőd", "Predecessor", s.NodeName(f.Predecessor));
            }
            if (f.Successor != null)
            {
                Row("Jogutód", "Successor", s.NodeName(f.Successor));
            }
            sb.Append("</table>");
            var links = s.Data.Links.Where(l => l.To == f.Cid && l.Until == null).ToList();
            sb.Append($"<h2>{E(en ? "Owners and managers" : "Tulajdonosok és vezetők")}</h2><ul>");
            foreach (var l in links)
            {
                sb.Append($"<li>{E(s.NodeName(l.From))} – {E(l.Role == "owner" ? (en ? "owner" : "tulajdonos") : (en ? "manager" : "vezető tisztségviselő"))}{(full && l.Share > 0 ? $" ({l.Share}%)" : "")}</li>");
            }
            sb.Append("</ul>");
            if (!full)
            {
                sb.Append($"<p>{E(en ? "Financial data and events are part of the subscription." : "A pénzügyi adatok és események az előfizetés részei.")}</p>");
                return Page(f.Name, sb.ToString());
            }
            var fin = f.Financials.OrderBy(x => x.Year).ToList();
            sb.Append($"<h2>{E(en ? "Financial data (HUF thousand)" : "Pénzügyi adatok (e Ft)")}</h2><table><tr><th></th>" + string.Concat(fin.Select(x => $"<th>{x.Year}</th>")) + "</tr>");
            foreach (var (name, pick) in new (string, Func<Financial, long>)[] { (en ? "Revenue" : "Árbevétel", x => x.Revenue), (en ? "Profit before tax" : "Adózás előtti eredmény", x => x.Profit), (en ? "Equity" : "Saját tőke", x => x.Equity), (en ? "Staff" : "Létszám", x => x.Staff) })
            {
                sb.Append($"<tr><td>{E(name)}</td>" + string.Concat(fin.Select(x => $"<td>{pick(x).ToString("#,0", Hu)}</td>")) + "</tr>");
            }
            sb.Append($"</table><h2>{E(en ? "Events" : "Események")}</h2><ul>");
            foreach (var e in f.Events.OrderByDescending(e => Store.ParseDate(e.Date)))
            {
                sb.Append($"<li class=\"{(e.Kind == "pozitiv" ? "poz" : e.Kind == "negativ" ? "neg" : "")}\">{E(e.Date)} {E(e.Category)}: {E(e.Title)}</li>");
            }
            sb.Append("</ul>");
            return Page(f.Name, sb.ToString());
        }

        public static string Extract(Firm f, string lang)
        {
            var sb = new StringBuilder($"<h1>{E(lang == "en" ? "Certificate of incorporation" : "Cégkivonat")}</h1><p>{E(f.Name)} ({E(f.Regnum)})</p>");
            foreach (var section in f.Sections.OrderBy(x => x.Rowid))
            {
                var entries = section.Entries.Where(e => e.To == null).ToList();
                if (entries.Count == 0)
                {
                    continue;
                }
                sb.Append($"<h2>{E(section.Id)}. {E(section.Title)}</h2><ol>");
                foreach (var e in entries)
                {
                    sb.Append($"<li>{E(e.Text)}{(e.Share != null ? " – " + E(e.Share) : "")} ({E(e.From)})</li>");
                }
                sb.Append("</ol>");
            }
            return Page(f.Name, sb.ToString());
        }

        public static string Public(Firm f)
        {
            return Page(f.Name, $"<h1>{E(f.Name)}</h1><p>{E(f.Seat)}<br>{E(f.Regnum)} · {E(f.Taxnum)}<br>{E(f.StatusText)} · {E(f.MainActivity)}</p>");
        }
    }
}
