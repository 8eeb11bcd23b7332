/*
 * Builds the database from the Veritabani.sql schema script when the file named by the connection
 * string's "Data Source" does not exist yet, then walks one user through the business layer. It
 * registers a user, logs in with the same name and password, and posts two messages under the id
 * that the login filled in. Finally it reads every message back and prints each one, or prints the
 * error text when the read fails.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using BusLayer;

namespace Example
{
    class Program
    {
        static void Main()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConfigurationManager.ConnectionStrings["Veritabani"].ConnectionString;
            // The schema script runs only on a first start; once the file exists, later runs reuse
            // its tables and rows.
            if (!File.Exists(builder["Data Source"].ToString()))
            {
                DbConnector dbc = new DbConnector();
                // Each non-blank piece between semicolons goes to the database as its own command;
                // the blank piece after the final semicolon is skipped.
                foreach (string statement in File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Veritabani.sql")).Split(';'))
                    if (statement.Trim().Length > 0)
                        dbc.ExecuteNonQuery(statement);
            }

            busKullanici uye = new busKullanici();
            uye.KullaniciAd = "ayse";
            uye.Sifre = "gizli";
            uye.Ad = "Ayşe";
            uye.Soyad = "Yılmaz";
            uye.KayitTarih = DateTime.Now;
            uye.InsertKullanici();

            busKullanici giris = new busKullanici();
            giris.GetKullaniciLogin("ayse", "gizli");

            string[] metinler = { "Merhaba!", "Etkinlikte görüşmek üzere." };
            for (int i = 0; i < metinler.Length; i++)
            {
                busMesaj mesaj = new busMesaj();
                // KullaniciId comes from the login above; the tests show it stays 0 when the name
                // or password does not match.
                mesaj.KullaniciId = giris.KullaniciId;
                mesaj.Mesaj = metinler[i];
                // Adding i seconds gives each message its own time, so the newest-first list keeps
                // them apart.
                mesaj.Tarih = DateTime.Now.AddSeconds(i);
                mesaj.InsertMesaj();
            }

            busMesaj liste = new busMesaj();
            DataTable dt = liste.GetMesaj();
            // A null table means the query failed, and ErrorMessage holds the reason.
            if (dt == null)
            {
                Console.WriteLine(liste.ErrorMessage);
                return;
            }
            foreach (DataRow row in dt.Rows)
                Console.WriteLine(row["Tarih"] + "  " + row["Isim"] + ": " + row["Mesaj"]);
        }
    }
}
