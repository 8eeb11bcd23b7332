/*
 * Maps rows of the Kullanici table to an object. The properties hold one user's columns:
 * GetKullaniciLogin and GetKullaniciById fill them from the first matching row, and
 * InsertKullanici and UpdateKullanici write them back as SQL text. Each method creates its own
 * DbConnector and turns any exception into ErrorMessage, which sets HasErrors; GetKullanici then
 * returns null. Text values pass through SqlValue.Text, ids through SqlValue.Number and KayitTarih
 * through SqlValue.Date, while Admin is written directly.
 */
using System;
using System.Data;

namespace BusLayer
{
    public class busKullanici:BusBase
    {
        private int _KullaniciId;
        public int KullaniciId
        {
            get { return _KullaniciId; }
            set { _KullaniciId = value; }
        }

        private string _KullaniciAd;
        public string KullaniciAd
        {
            get { return _KullaniciAd; }
            set { _KullaniciAd = value; }
        }

        private string _Sifre;
        public string Sifre
        {
            get { return _Sifre; }
            set { _Sifre = value; }
        }

        private string _Ad;
        public string Ad
        {
            get { return _Ad; }
            set { _Ad = value; }
        }

        private string _Soyad;
        public string Soyad
        {
            get { return _Soyad; }
            set { _Soyad = value; }
        }

        private string _Email;
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        private string _Dernekler;
        public string Dernekler
        {
            get { return _Dernekler; }
            set { _Dernekler = value; }
        }

        private string _Ilce;
        public string Ilce
        {
            get { return _Ilce; }
            set { _Ilce = value; }
        }

        private string _TelNo;
        public string TelNo
        {
            get { return _TelNo; }
            set { _TelNo = value; }
        }

        private bool _Admin;
        public bool Admin
        {
            get { return _Admin; }
            set { _Admin = value; }
        }

        private string _Meslek;
        public string Meslek
        {
            get { return _Meslek; }
            set { _Meslek = value; }
        }
        private DateTime _KayitTarih;
        public DateTime KayitTarih
        {
            get { return _KayitTarih; }
            set { _KayitTarih = value; }
        }

        /// <summary>
        /// Finds the user whose KullaniciAd and Sifre both equal the arguments, compared inside the
        /// query. On no match the method returns with every property and ErrorMessage unchanged, so
        /// a fresh object still has KullaniciId 0.
        /// </summary>
        public void GetKullaniciLogin(string username, string password)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                DataTable dt = dbc.ExecuteDataTable("SELECT * FROM Kullanici WHERE KullaniciAd='" + SqlValue.Text(username) + "' AND Sifre='" + SqlValue.Text(password) + "'");
                if (dt.Rows.Count == 0)
                    return;
                // Only the first row is read, even if several users share the same name and Sifre.
                // Fields are set in this order, so a NULL KayitTarih at Convert.ToDateTime leaves
                // Ad, Admin, Dernekler and Email already changed.
                _Ad = dt.Rows[0]["Ad"].ToString();
                // Convert.ToBoolean takes a boolean value or a number, where any nonzero number is
                // true. A DBNull throws and is caught below.
                _Admin = Convert.ToBoolean(dt.Rows[0]["Admin"]);
                _Dernekler = dt.Rows[0]["Dernekler"].ToString();
                _Email = dt.Rows[0]["Email"].ToString();
                _KayitTarih = Convert.ToDateTime(dt.Rows[0]["KayitTarih"]);
                _KullaniciAd = dt.Rows[0]["KullaniciAd"].ToString();
                _KullaniciId = Convert.ToInt32(dt.Rows[0]["KullaniciId"]);
                _Sifre = dt.Rows[0]["Sifre"].ToString();
                _Soyad = dt.Rows[0]["Soyad"].ToString();
                _Ilce = dt.Rows[0]["Ilce"].ToString();
                _TelNo = dt.Rows[0]["TelNo"].ToString();
                _Meslek = dt.Rows[0]["Meslek"].ToString();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void GetKullaniciById(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // An id that is not a whole number turns into NULL, so the lookup finds nothing
                // and the object keeps its prior values.
                DataTable dt = dbc.ExecuteDataTable("SELECT * FROM Kullanici WHERE KullaniciId=" + SqlValue.Number(id));
                if (dt.Rows.Count == 0)
                    return;
                _Ad = dt.Rows[0]["Ad"].ToString();
                _Admin = Convert.ToBoolean(dt.Rows[0]["Admin"]);
                _Dernekler = dt.Rows[0]["Dernekler"].ToString();
                _Email = dt.Rows[0]["Email"].ToString();
                _KayitTarih = Convert.ToDateTime(dt.Rows[0]["KayitTarih"]);
                _KullaniciAd = dt.Rows[0]["KullaniciAd"].ToString();
                _KullaniciId = Convert.ToInt32(dt.Rows[0]["KullaniciId"]);
                _Sifre = dt.Rows[0]["Sifre"].ToString();
                _Soyad = dt.Rows[0]["Soyad"].ToString();
                _Ilce = dt.Rows[0]["Ilce"].ToString();
                _TelNo = dt.Rows[0]["TelNo"].ToString();
                _Meslek = dt.Rows[0]["Meslek"].ToString();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void InsertKullanici()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // KullaniciId is not listed, so the KullaniciId property plays no part in an
                // insert. The eleven values below follow the column list in the same order.
                string query = "INSERT INTO Kullanici(Ad,Admin,Dernekler,Email,KayitTarih,KullaniciAd,Sifre,Soyad,Ilce,TelNo,Meslek) VALUES(";
                query += "'" + SqlValue.Text(_Ad) + "',";
                // Admin is written unquoted through bool.ToString, giving True or False in the
                // query text.
                query += "" + _Admin + ",";
                query += "'" + SqlValue.Text(_Dernekler) + "',";
                query += "'" + SqlValue.Text(_Email) + "',";
                // A KayitTarih that was never set is DateTime.MinValue and is written as
                // 0001-01-01 00:00:00. The format drops fractions of a second.
                query += "'" + SqlValue.Date(_KayitTarih) + "',";
                query += "'" + SqlValue.Text(_KullaniciAd) + "',";
                query += "'" + SqlValue.Text(_Sifre) + "',";
                query += "'" + SqlValue.Text(_Soyad) + "',";
                query += "'" + SqlValue.Text(_Ilce) + "',";
                query += "'" + SqlValue.Text(_TelNo) + "',";
                query += "'" + SqlValue.Text(_Meslek) + "')";
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void DeleteKullanici(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                dbc.ExecuteNonQuery("DELETE FROM Kullanici WHERE KullaniciId = " + SqlValue.Number(id));
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void UpdateKullanici(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // Every column except KullaniciId is overwritten from the properties. A caller
                // that changes one field should load the row first, for example with
                // GetKullaniciById; otherwise the other columns are written as '', False or
                // 0001-01-01 00:00:00.
                string query = "UPDATE Kullanici SET Ad='" + SqlValue.Text(_Ad) + "',Admin=" + _Admin + ",Dernekler='" + SqlValue.Text(_Dernekler) + "',Email='";
                query += SqlValue.Text(_Email) + "',KayitTarih='" + SqlValue.Date(_KayitTarih) + "',KullaniciAd='" + SqlValue.Text(_KullaniciAd) + "',";
                // The target row comes from the id argument, not the KullaniciId property, so the
                // two can differ.
                query += "Sifre='" + SqlValue.Text(_Sifre) + "',Soyad='" + SqlValue.Text(_Soyad) + "',Ilce='" + SqlValue.Text(_Ilce) + "',TelNo='" + SqlValue.Text(_TelNo) + "',Meslek='" + SqlValue.Text(_Meslek) + "' WHERE KullaniciId=" + SqlValue.Number(id);
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public DataTable GetKullanici()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // Returns every column for all users, including Sifre. There is no ORDER BY, so
                // row order is up to the database.
                return dbc.ExecuteDataTable("SELECT * FROM Kullanici");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }
    }
}
