/*
 * Maps rows of the Video table to an object. GetVideo lists all rows ordered by Sira, GetVideoById
 * fills the properties from one row, and InsertVideo and UpdateVideo write them back as SQL text,
 * with quotes doubled and Tarih in a fixed format. Each method creates its own DbConnector and
 * records any exception in ErrorMessage, which sets HasErrors; GetVideo then returns null.
 */
using System;
using System.Data;

namespace BusLayer
{
    public class busVideo:BusBase
    {
        private int _VideoId;
        public int VideoId
        {
            get { return _VideoId; }
            set { _VideoId = value; }
        }

        private string _VideoAd;
        public string VideoAd
        {
            get { return _VideoAd; }
            set { _VideoAd = value; }
        }

        private string _Tag;
        public string Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        private string _Dosya;
        public string Dosya
        {
            get { return _Dosya; }
            set { _Dosya = value; }
        }

        private DateTime _Tarih;
        public DateTime Tarih
        {
            get { return _Tarih; }
            set { _Tarih = value; }
        }

        private int _Sira;
        public int Sira
        {
            get { return _Sira; }
            set { _Sira = value; }
        }

        public DataTable GetVideo()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // Rows come back by Sira ascending, so Sira controls the list order; rows with
                // equal Sira have no set order.
                return dbc.ExecuteDataTable("SELECT * FROM Video ORDER BY Sira");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

        public void DeleteVideo(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                dbc.ExecuteNonQuery("DELETE FROM Video WHERE VideoId = " + SqlValue.Number(id));
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void GetVideoById(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // A non-numeric id becomes NULL and matches nothing, leaving the properties
                // unchanged.
                DataTable dt = dbc.ExecuteDataTable("SELECT * FROM Video WHERE VideoId = " + SqlValue.Number(id));
                if (dt.Rows.Count == 0)
                    return;
                _Dosya = dt.Rows[0]["Dosya"].ToString();
                _VideoId = Convert.ToInt32(dt.Rows[0]["VideoId"]);
                _VideoAd = dt.Rows[0]["VideoAd"].ToString();
                _Tag = dt.Rows[0]["Tag"].ToString();
                // A NULL Tarih makes Convert.ToDateTime throw after Dosya, VideoId, VideoAd and
                // Tag are already set.
                _Tarih = Convert.ToDateTime(dt.Rows[0]["Tarih"]);
                // Sira goes through ToString first, so a stored 3 gives "3" and then 3. A NULL
                // Sira becomes an empty string, which Convert.ToInt32 rejects, and the catch
                // records that error with all other fields already loaded.
                _Sira = Convert.ToInt32(dt.Rows[0]["Sira"].ToString());
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void InsertVideo()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // VideoId is not in the column list, so the VideoId property is not used on
                // insert.
                string query = "INSERT INTO Video(VideoAd,Tag,Dosya,Tarih,Sira) VALUES(";
                query += "'" + SqlValue.Text(_VideoAd) + "',";
                query += "'" + SqlValue.Text(_Tag) + "',";
                query += "'" + SqlValue.Text(_Dosya) + "',";
                query += "'" + SqlValue.Date(_Tarih) + "',";
                query += "" + _Sira + ")";
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void UpdateVideo(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                string query = "UPDATE Video SET VideoAd = '" + SqlValue.Text(_VideoAd) + "',";
                query += "Tag='" + SqlValue.Text(_Tag) + "',";
                query += "Dosya='" + SqlValue.Text(_Dosya) + "',";
                query += "Tarih='" + SqlValue.Date(_Tarih) + "',";
                // Every column but VideoId is replaced, so unset properties overwrite stored
                // values with '', 0001-01-01 00:00:00 or 0. The row is picked by the id argument.
                query += "Sira=" + _Sira + " WHERE VideoId=" + SqlValue.Number(id);
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
