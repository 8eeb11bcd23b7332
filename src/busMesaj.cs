/*
 * Maps rows of the Mesaj table to an object, and lists them joined with Kullanici, newest Tarih
 * first. The lists add an Isim column built from each author's Ad and Soyad. GetMesajById fills
 * the properties from one row, and InsertMesaj and UpdateMesaj write them back, with KullaniciId
 * as a bare number and Tarih through SqlValue.Date. Each method creates its own DbConnector and
 * records any exception in ErrorMessage, which sets HasErrors; list methods then return null.
 */
using System;
using System.Data;

namespace BusLayer
{
    public class busMesaj:BusBase
    {
        private int _MesajId;
        public int MesajId
        { get { return _MesajId; } set { _MesajId = value; } }

        private int _KullaniciId;
        public int KullaniciId
        { get { return _KullaniciId; } set { _KullaniciId = value; } }

        private string _Mesaj;
        public string Mesaj
        { get { return _Mesaj; } set { _Mesaj = value; } }

       private DateTime _Tarih;
        public DateTime Tarih
        { get { return _Tarih; } set { _Tarih = value; } }



        public DataTable GetMesajTop(string top)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // The top argument is written through SqlValue.Number, so 5 gives SELECT TOP 5 and
                // text that is not a whole number puts NULL after TOP. The inner join leaves out
                // messages whose KullaniciId has no Kullanici row.
                return dbc.ExecuteDataTable(@"SELECT TOP " + SqlValue.Number(top) + @" M.*, K.Ad + ' ' + K.Soyad AS Isim FROM Mesaj AS M INNER JOIN Kullanici AS K ON K.KullaniciId = M.KullaniciId ORDER BY M.Tarih DESC");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

        public DataTable GetMesaj()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // Same join and ordering as GetMesajTop, but without a row limit.
                return dbc.ExecuteDataTable(@"SELECT M.*, K.Ad + ' ' + K.Soyad AS Isim FROM Mesaj AS M INNER JOIN Kullanici AS K ON K.KullaniciId = M.KullaniciId ORDER BY M.Tarih DESC");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

        public void DeleteMesaj(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                dbc.ExecuteNonQuery("DELETE FROM Mesaj WHERE MesajId = " + SqlValue.Number(id));
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void GetMesajById(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                DataTable dt = dbc.ExecuteDataTable("SELECT * FROM Mesaj WHERE MesajId = " + SqlValue.Number(id));
                // With no match, the method returns silently and the properties keep their
                // previous values.
                if (dt.Rows.Count == 0)
                    return;
                _KullaniciId = Convert.ToInt32(dt.Rows[0]["KullaniciId"]);
                _MesajId = Convert.ToInt32(dt.Rows[0]["MesajId"]);
                _Mesaj = dt.Rows[0]["Mesaj"].ToString();
                // Tarih is converted last, so a NULL there throws after KullaniciId, MesajId and
                // Mesaj are already updated.
                _Tarih = Convert.ToDateTime(dt.Rows[0]["Tarih"]);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void InsertMesaj()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                string query = "INSERT INTO Mesaj(KullaniciId,Mesaj,Tarih) VALUES(";
                // KullaniciId is an int, so it needs no quoting; it is written as 0 when it was
                // never set.
                query += "" + _KullaniciId + ",";
                query += "'" + SqlValue.Text(_Mesaj) + "',";
                // A Tarih that was never set is written as 0001-01-01 00:00:00.
                query += "'" + SqlValue.Date(_Tarih) + "')";
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void UpdateMesaj(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // All three columns are replaced from the properties, and the row is chosen by the
                // id argument.
                string query = "UPDATE Mesaj SET KullaniciId = " + _KullaniciId + ",";
                query += "Mesaj='" + SqlValue.Text(_Mesaj) + "',";
                query += "Tarih='" + SqlValue.Date(_Tarih) + "' WHERE MesajId=" + SqlValue.Number(id);
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
