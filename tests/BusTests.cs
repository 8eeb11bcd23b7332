/*
 * Tests the business classes end to end against a real database file that the constructor rebuilds
 * from the schema before each test. Each entity test inserts rows, checks the list order, loads
 * one row by the id in its first column, updates it, and deletes it. Culture tests write through
 * the Thai culture and read back in the invariant one, so dates must survive a change of culture.
 * The last tests check that non-numeric ids, quotes in text, a bad row count and a database
 * without tables end in error flags rather than wrong data.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Xunit;

namespace BusLayer.Tests
{
    public class BusTests
    {
        /// <summary>
        /// Path from the connection string's "Data Source"; the constructor and the missing-tables
        /// test delete it.
        /// </summary>
        private readonly string _DbFile;

        //each test starts on a fresh database made from the schema, as the example makes it
        public BusTests()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConfigurationManager.ConnectionStrings["Veritabani"].ConnectionString;
            _DbFile = builder["Data Source"].ToString();
            // File.Delete does nothing when the file is absent, so the first test run needs no
            // special case.
            File.Delete(_DbFile);
            DbConnector dbc = new DbConnector();
            foreach (string statement in File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Veritabani.sql")).Split(';'))
                if (statement.Trim().Length > 0)
                    dbc.ExecuteNonQuery(statement);
        }

        /// <summary>
        /// Inserts an admin user with the password "gizli" and a fixed registration time, and fails
        /// the calling test at once if the insert set an error.
        /// </summary>
        private static busKullanici AddKullanici(string kullaniciAd, string soyad)
        {
            busKullanici k = new busKullanici();
            k.KullaniciAd = kullaniciAd;
            k.Sifre = "gizli";
            k.Ad = "Ali";
            k.Soyad = soyad;
            k.Admin = true;
            // A fixed time lets the Kullanici test compare the exact value after it has been
            // written in the Thai culture.
            k.KayitTarih = new DateTime(2026, 12, 1, 10, 30, 0);
            k.InsertKullanici();
            Assert.False(k.HasErrors, k.ErrorMessage);
            return k;
        }

        //a server in the Thai culture writes dates day-first and in Buddhist years; the test reads them back in the invariant culture
        private static void InThaiCulture(Action action)
        {
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            action();
            // The culture goes back to invariant rather than to the one before the call, so every
            // read that follows runs invariant.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static string Id(DataTable dt, int row)
        {
            // The first column of each list holds the row id, returned as text because the
            // business methods take ids as strings.
            return dt.Rows[row][0].ToString();
        }

        [Fact]
        public void Duyuru()
        {
            // Sira 2 goes in before Sira 1, so a list in insertion order would fail the order
            // check below.
            foreach (int sira in new int[] { 2, 1 })
            {
                busDuyuru d = new busDuyuru();
                d.Aciklama = "duyuru " + sira;
                d.Url = "/d" + sira;
                d.Sira = sira;
                d.InsertDuyuru();
            }
            DataTable dt = new busDuyuru().GetDuyuru();
            Assert.Equal(new object[] { "duyuru 1", "duyuru 2" }, new object[] { dt.Rows[0]["Aciklama"], dt.Rows[1]["Aciklama"] });

            busDuyuru loaded = new busDuyuru();
            loaded.GetDuyuruById(Id(dt, 0));
            Assert.Equal("/d1", loaded.Url);
            Assert.Equal(1, loaded.Sira);
            loaded.Aciklama = "yeni";
            loaded.UpdateDuyuru(Id(dt, 0));
            // Row 0 is still the edited announcement because its Sira stayed 1.
            Assert.Equal("yeni", new busDuyuru().GetDuyuru().Rows[0]["Aciklama"]);

            new busDuyuru().DeleteDuyuru(Id(dt, 0));
            Assert.Single(new busDuyuru().GetDuyuru().Rows);
        }

        [Fact]
        public void Icerik()
        {
            // Two "haber" rows go in out of order with a "sayfa" row between them; the type filter
            // must drop "sayfa" and sort the rest by Sira.
            foreach ((string baslik, string tip, int sira) in new[] { ("haber2", "haber", 2), ("sayfa", "sayfa", 0), ("haber1", "haber", 1) })
            {
                busIcerik i = new busIcerik();
                i.IcerikBaslik = baslik;
                i.IcerikTip = tip;
                i.Sira = sira;
                i.InsertIcerik();
            }
            Assert.Equal(3, new busIcerik().GetIcerik().Rows.Count);
            DataTable dt = new busIcerik().GetIcerikByTip("haber");
            Assert.Equal(new object[] { "haber1", "haber2" }, new object[] { dt.Rows[0]["IcerikBaslik"], dt.Rows[1]["IcerikBaslik"] });

            busIcerik loaded = new busIcerik();
            loaded.GetIcerikById(Id(dt, 0));
            Assert.Equal("haber", loaded.IcerikTip);
            Assert.Equal(1, loaded.Sira);
            loaded.IcerikMetin = "metin";
            loaded.UpdateIcerik(Id(dt, 0));
            Assert.Equal("metin", new busIcerik().GetIcerikByTip("haber").Rows[0]["IcerikMetin"]);

            new busIcerik().DeleteIcerik(Id(dt, 0));
            Assert.Single(new busIcerik().GetIcerikByTip("haber").Rows);
        }

        [Fact]
        public void Kullanici()
        {
            // The Thai culture writes 2026 as Buddhist year 2569, so the exact date check below
            // passes only if storage does not depend on the culture.
            InThaiCulture(() => AddKullanici("ali", "Kaya"));
            DataTable dt = new busKullanici().GetKullanici();
            Assert.Single(dt.Rows);

            busKullanici loaded = new busKullanici();
            loaded.GetKullaniciById(Id(dt, 0));
            Assert.Equal("ali", loaded.KullaniciAd);
            Assert.True(loaded.Admin);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), loaded.KayitTarih);
            loaded.Admin = false;
            loaded.Meslek = "öğretmen";
            // Updating Admin and Meslek must leave KayitTarih unchanged, which the second load
            // checks.
            InThaiCulture(() => loaded.UpdateKullanici(Id(dt, 0)));
            loaded = new busKullanici();
            loaded.GetKullaniciById(Id(dt, 0));
            Assert.False(loaded.Admin);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), loaded.KayitTarih);
            Assert.Equal("öğretmen", loaded.Meslek);

            new busKullanici().DeleteKullanici(Id(dt, 0));
            Assert.Empty(new busKullanici().GetKullanici().Rows);
        }

        [Fact]
        public void Login()
        {
            AddKullanici("ali", "Kaya");
            busKullanici login = new busKullanici();
            login.GetKullaniciLogin("ali", "gizli");
            Assert.NotEqual(0, login.KullaniciId);
            Assert.Equal("Kaya", login.Soyad);

            busKullanici wrong = new busKullanici();
            wrong.GetKullaniciLogin("ali", "yanlis");
            // A wrong password is not an error: KullaniciId stays 0 and HasErrors stays false.
            Assert.Equal(0, wrong.KullaniciId);
            Assert.False(wrong.HasErrors);
        }

        [Fact]
        public void Menu()
        {
            // Admin false marks a public menu and Admin true a non-public one, as the two filtered
            // lists below show.
            foreach (bool admin in new bool[] { false, true })
            {
                busMenu m = new busMenu();
                m.MenuAd = admin ? "Yönetim" : "Ana Sayfa";
                m.Admin = admin;
                m.InsertMenu();
            }
            Assert.Equal(2, new busMenu().GetMenu().Rows.Count);
            DataTable pub = new busMenu().GetMenuPublic();
            Assert.Single(pub.Rows);
            Assert.Equal("Ana Sayfa", pub.Rows[0]["MenuAd"]);
            DataTable notPublic = new busMenu().GetMenuNotPublic();
            Assert.Single(notPublic.Rows);
            Assert.Equal("Yönetim", notPublic.Rows[0]["MenuAd"]);

            busMenu loaded = new busMenu();
            loaded.GetMenuById(Id(notPublic, 0));
            Assert.Equal("Yönetim", loaded.MenuAd);
            Assert.True(loaded.Admin);
            loaded.Admin = false;
            loaded.UpdateMenu(Id(notPublic, 0));
            // After the flip both menus count as public and none as non-public.
            Assert.Equal(2, new busMenu().GetMenuPublic().Rows.Count);
            Assert.Empty(new busMenu().GetMenuNotPublic().Rows);

            new busMenu().DeleteMenu(Id(notPublic, 0));
            Assert.Single(new busMenu().GetMenu().Rows);
        }

        [Fact]
        public void Mesaj()
        {
            AddKullanici("ali", "Kaya");
            string kullaniciId = Id(new busKullanici().GetKullanici(), 0);
            // Days 1, 3, 2 go in out of order; GetMesaj must list them newest first, 3, 2, 1.
            foreach (int gun in new int[] { 1, 3, 2 })
            {
                busMesaj m = new busMesaj();
                m.KullaniciId = Convert.ToInt32(kullaniciId);
                m.Mesaj = "mesaj " + gun;
                m.Tarih = new DateTime(2026, 12, gun, 9, 0, 0);
                InThaiCulture(m.InsertMesaj);
            }
            DataTable dt = new busMesaj().GetMesaj();
            Assert.Equal(new object[] { "mesaj 3", "mesaj 2", "mesaj 1" }, new object[] { dt.Rows[0]["Mesaj"], dt.Rows[1]["Mesaj"], dt.Rows[2]["Mesaj"] });
            // Isim joins the sender's first and last name.
            Assert.Equal("Ali Kaya", dt.Rows[0]["Isim"]);
            // GetMesajTop takes the count as text and keeps the newest rows, here days 3 and 2.
            DataTable top = new busMesaj().GetMesajTop("2");
            Assert.Equal(2, top.Rows.Count);
            Assert.Equal("mesaj 3", top.Rows[0]["Mesaj"]);

            busMesaj loaded = new busMesaj();
            loaded.GetMesajById(Id(dt, 0));
            Assert.Equal(new DateTime(2026, 12, 3, 9, 0, 0), loaded.Tarih);
            // Moving day 3 back to 30 November makes it the oldest, so it drops to row 2.
            loaded.Tarih = new DateTime(2026, 11, 30);
            InThaiCulture(() => loaded.UpdateMesaj(Id(dt, 0)));
            Assert.Equal("mesaj 3", new busMesaj().GetMesaj().Rows[2]["Mesaj"]);

            new busMesaj().DeleteMesaj(Id(dt, 0));
            Assert.Equal(2, new busMesaj().GetMesaj().Rows.Count);
        }

        [Fact]
        public void Sarki()
        {
            foreach (int sira in new int[] { 2, 1 })
            {
                busSarki s = new busSarki();
                s.SarkiAd = "şarkı " + sira;
                s.Sira = sira;
                s.InsertSarki();
            }
            DataTable dt = new busSarki().GetSarki();
            Assert.Equal(new object[] { "şarkı 1", "şarkı 2" }, new object[] { dt.Rows[0]["SarkiAd"], dt.Rows[1]["SarkiAd"] });

            busSarki loaded = new busSarki();
            // Row 1 is "şarkı 2", since the list sorts by Sira.
            loaded.GetSarkiById(Id(dt, 1));
            Assert.Equal("şarkı 2", loaded.SarkiAd);
            loaded.Sira = 0;
            loaded.UpdateSarki(Id(dt, 1));
            // Sira 0 now sorts "şarkı 2" ahead of "şarkı 1" with Sira 1.
            Assert.Equal("şarkı 2", new busSarki().GetSarki().Rows[0]["SarkiAd"]);

            new busSarki().DeleteSarki(Id(dt, 1));
            Assert.Single(new busSarki().GetSarki().Rows);
        }

        [Fact]
        public void Video()
        {
            foreach (int sira in new int[] { 2, 1 })
            {
                busVideo v = new busVideo();
                v.VideoAd = "video " + sira;
                // Dates are 1 and 2 December, each written in the Thai culture.
                v.Tarih = new DateTime(2026, 12, sira);
                v.Sira = sira;
                InThaiCulture(v.InsertVideo);
            }
            DataTable dt = new busVideo().GetVideo();
            Assert.Equal(new object[] { "video 1", "video 2" }, new object[] { dt.Rows[0]["VideoAd"], dt.Rows[1]["VideoAd"] });

            busVideo loaded = new busVideo();
            loaded.GetVideoById(Id(dt, 1));
            Assert.Equal(new DateTime(2026, 12, 2), loaded.Tarih);
            loaded.Sira = 0;
            InThaiCulture(() => loaded.UpdateVideo(Id(dt, 1)));
            DataRow first = new busVideo().GetVideo().Rows[0];
            // After the Sira change "video 2" comes first with its date unchanged by the
            // Thai-culture update.
            Assert.Equal(new object[] { "video 2", new DateTime(2026, 12, 2) }, new object[] { first["VideoAd"], first["Tarih"] });

            new busVideo().DeleteVideo(Id(dt, 1));
            Assert.Single(new busVideo().GetVideo().Rows);
        }

        [Fact]
        public void IdThatIsNotANumberFindsAndChangesNothing()
        {
            busDuyuru d = new busDuyuru();
            // A non-numeric id sets HasErrors instead of loading a row.
            d.GetDuyuruById("1 OR 1=1");
            Assert.True(d.HasErrors);
            busSarki s = new busSarki();
            s.DeleteSarki("x");
            Assert.NotEmpty(s.ErrorMessage);

            AddKullanici("ali", "Kaya");
            // Deleting with "1 OR 1=1" must remove no user, as the single remaining row below
            // shows.
            new busKullanici().DeleteKullanici("1 OR 1=1");
            busKullanici k = new busKullanici();
            k.GetKullaniciById("1 OR 1=1");
            Assert.Equal(0, k.KullaniciId);
            Assert.Single(new busKullanici().GetKullanici().Rows);
        }

        [Fact]
        public void TextWithAQuoteIsStoredAsTyped()
        {
            // A quote and a plus sign in text must come back exactly as typed.
            AddKullanici("o'neil", "O'Neil + Kaya");
            busKullanici login = new busKullanici();
            login.GetKullaniciLogin("o'neil", "gizli");
            Assert.Equal("O'Neil + Kaya", login.Soyad);

            busDuyuru d = new busDuyuru();
            d.Aciklama = "O'Neil";
            d.InsertDuyuru();
            Assert.Equal("O'Neil", new busDuyuru().GetDuyuru().Rows[0]["Aciklama"]);
        }

        [Fact]
        public void MesajTopWithACountThatIsNotANumberReturnsNull()
        {
            busMesaj m = new busMesaj();
            // A non-numeric count yields null and sets HasErrors.
            Assert.Null(m.GetMesajTop("x"));
            Assert.True(m.HasErrors);
        }

        [Fact]
        public void DatabaseWithoutTablesSetsErrorMessage()
        {
            // Deleting the file after the constructor leaves a database with no tables, so reads
            // return null with a message naming the Menu table and inserts set HasErrors.
            File.Delete(_DbFile);
            busMenu m = new busMenu();
            Assert.Null(m.GetMenu());
            Assert.Contains("Menu", m.ErrorMessage);
            busVideo v = new busVideo();
            v.InsertVideo();
            Assert.True(v.HasErrors);
        }
    }
}
