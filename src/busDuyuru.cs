/*
 * Holds one Duyuru row in private fields behind properties, and reads, inserts, updates and
 * deletes the Duyuru table by building SQL text that is passed to a new DbConnector on each call.
 * GetDuyuruById fills the fields from the database, while InsertDuyuru and UpdateDuyuru read them,
 * so the properties must be set or loaded before either write. Each data method catches any
 * exception and stores its message in ErrorMessage instead of rethrowing.
 */
using System;
using System.Data;

namespace BusLayer {

    public class busDuyuru : BusBase {

        private int _DuyuruId;
        private string _ResimId;
        private string _Resim;
        private string _Aciklama;
        private string _Url;
        private int _Sira;

        public int DuyuruId {
            get { return _DuyuruId; }
            set { _DuyuruId = value; }
        }
        public string ResimId {
            get { return _ResimId; }
            set { _ResimId = value; }
        }
        public string Resim {
            get { return _Resim; }
            set { _Resim = value; }
        }
        public string Aciklama {
            get { return _Aciklama; }
            set { _Aciklama = value; }
        }
        public string Url {
            get { return _Url; }
            set { _Url = value; }
        }
        public int Sira {
            get { return _Sira; }
            set { _Sira = value; }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. It's
        /// becomes It''s; null becomes an empty string, so a null field is written as ''.
        /// </summary>
        private static string Escape(string value) {
            return value == null ? "" : value.Replace("'", "''");
        }

        public DataTable GetDuyuru() {

            try {
                DbConnector c = new DbConnector();
                // Rows come back ordered by Sira; on failure the method returns null with
                // ErrorMessage set.
                return c.ExecuteDataTable("SELECT * FROM Duyuru ORDER BY Sira");
            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

            return null;

        }

        public void DeleteDuyuru(string id) {

            try {
                DbConnector c = new DbConnector();
                // Convert.ToInt32 turns a null id into 0 and throws on text such as "abc", in
                // which case no statement runs and only ErrorMessage is set.
                c.ExecuteNonQuery("DELETE FROM Duyuru WHERE DuyuruId = " + Convert.ToInt32(id));
            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

        }

        public void GetDuyuruById(string id) {

            try {
                DbConnector c = new DbConnector();
                DataTable dt = c.ExecuteDataTable("SELECT * FROM Duyuru WHERE DuyuruId = " + Convert.ToInt32(id));

                // A missing row leaves every field unchanged and sets no ErrorMessage, so a caller
                // cannot tell a miss from a hit by ErrorMessage alone.
                if(dt.Rows.Count == 0)
                    return;

                _Aciklama = dt.Rows[0]["Aciklama"].ToString();
                _DuyuruId = Convert.ToInt32(dt.Rows[0]["DuyuruId"]);
                _Resim = dt.Rows[0]["Resim"].ToString();
                _ResimId = dt.Rows[0]["ResimId"].ToString();
                // Sira is parsed from its text, so a DBNull becomes "" and throws; by then the
                // four fields above are already overwritten while _Url keeps its old value.
                _Sira = Convert.ToInt32(dt.Rows[0]["Sira"].ToString());
                _Url = dt.Rows[0]["Url"].ToString();

            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

        }
        

        public void InsertDuyuru() {

            try {
                DbConnector c = new DbConnector();
                // DuyuruId is left out of the column list; only the other five fields are written.
                string str =
                "INSERT INTO Duyuru(ResimId,Resim,Aciklama,Url,Sira) " +
                "VALUES(";
                str += "'" + Escape(_ResimId) + "',";
                str += "'" + Escape(_Resim) + "',";
                str += "'" + Escape(_Aciklama) + "',";
                str += "'" + Escape(_Url) + "',";
                // Sira goes in unquoted as integer text, e.g. ResimId "7", Resim "a.jpg", Aciklama
                // "It's", Url "u", Sira 3 yields VALUES('7','a.jpg','It''s','u',3).
                str += "" + _Sira + ")";

                c.ExecuteNonQuery(str);

            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

        }

        public void UpdateDuyuru(string id) {

            try {
                DbConnector c = new DbConnector();

                // The row is picked by the id argument, not by _DuyuruId, and all five columns are
                // overwritten, so fields never set or loaded are stored as '' or 0.
                string sql = "UPDATE Duyuru SET ResimId = '" + Escape(_ResimId) + "'," +
                "Resim='" +
                Escape(_Resim) + "'," +
                "Aciklama='" +
                Escape(_Aciklama) + "'," +
                "Url='" +
                Escape(_Url) + "'," +
                "Sira=" +
                _Sira +
                " WHERE DuyuruId=" + Convert.ToInt32(id);

                c.ExecuteNonQuery(sql);

            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

        }
    }

}
