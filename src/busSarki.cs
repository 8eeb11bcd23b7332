/*
 * Holds one Sarki row in private fields behind properties and runs select, insert, update and
 * delete statements on the Sarki table, each through a new DbConnector built from concatenated SQL
 * text. GetSarkiById copies a row into the fields, and InsertSarki and UpdateSarki write the
 * current field values back, so callers set or load the properties first. Exceptions never leave
 * the data methods; their message goes to ErrorMessage.
 */
using System;
using System.Data;

namespace BusLayer {

    public class busSarki : BusBase {

        private int _SarkiId;
        private string _SarkiAd;
        private string _SarkiciAd;
        private string _Dosya;
        private int _Sira;

        public int SarkiId {
            get { return _SarkiId; }
            set { _SarkiId = value; }
        }
        public string SarkiAd {
            get { return _SarkiAd; }
            set { _SarkiAd = value; }
        }
        public string SarkiciAd {
            get { return _SarkiciAd; }
            set { _SarkiciAd = value; }
        }
        public string Dosya {
            get { return _Dosya; }
            set { _Dosya = value; }
        }
        public int Sira {
            get { return _Sira; }
            set { _Sira = value; }
        }

        /// <summary>
        /// Doubles single quotes for use inside quoted SQL literals; null becomes an empty string.
        /// </summary>
        private static string Escape(string value) {
            return value == null ? "" : value.Replace("'", "''");
        }

        public DataTable GetSarki() {

            try {
                DbConnector c = new DbConnector();
                // Returns rows ordered by Sira, or null with ErrorMessage set if the query fails.
                return c.ExecuteDataTable("SELECT * FROM Sarki ORDER BY Sira");
            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

            return null;

        }

        public void DeleteSarki(string id) {

            try {
                DbConnector c = new DbConnector();
                // A null id converts to 0; non-numeric text throws before the delete runs.
                c.ExecuteNonQuery("DELETE FROM Sarki WHERE SarkiId = " + Convert.ToInt32(id));
            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

        }

        public void GetSarkiById(string id) {

            try {
                DbConnector c = new DbConnector();
                DataTable dt = c.ExecuteDataTable("SELECT * FROM Sarki WHERE SarkiId = " + Convert.ToInt32(id));

                // No match returns quietly with the fields untouched and ErrorMessage not set.
                if(dt.Rows.Count == 0)
                    return;

                _Dosya = dt.Rows[0]["Dosya"].ToString();
                _SarkiId = Convert.ToInt32(dt.Rows[0]["SarkiId"]);
                _SarkiAd = dt.Rows[0]["SarkiAd"].ToString();
                _SarkiciAd = dt.Rows[0]["SarkiciAd"].ToString();
                // Sira is parsed last, so if it is DBNull the other four fields are already
                // replaced when the exception is caught.
                _Sira = Convert.ToInt32(dt.Rows[0]["Sira"].ToString());
            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

        }

        public void InsertSarki() {

            try {
                DbConnector c = new DbConnector();
                string str =
                "INSERT INTO Sarki(SarkiAd,SarkiciAd,Dosya,Sira) " +
                "VALUES(";
                str += "'" + Escape(_SarkiAd) + "',";
                str += "'" + Escape(_SarkiciAd) + "',";
                str += "'" + Escape(_Dosya) + "',";
                // SarkiId is not written; e.g. SarkiAd "Ay", SarkiciAd "O'Neil", Dosya "a.mp3",
                // Sira 2 yields VALUES('Ay','O''Neil','a.mp3',2).
                str += "" + _Sira + ")";

                c.ExecuteNonQuery(str);

            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

        }

        public void UpdateSarki(string id) {

            try {
                DbConnector c = new DbConnector();

                // Targets the row named by the id argument rather than _SarkiId and overwrites all
                // four columns with the current fields.
                string sql = "UPDATE Sarki SET SarkiAd = '" + Escape(_SarkiAd) + "'," +
                "SarkiciAd='" +
                Escape(_SarkiciAd) + "'," +
                "Dosya='" +
                Escape(_Dosya) + "'," +
                "Sira=" +
                _Sira +
                " WHERE SarkiId=" + Convert.ToInt32(id);

                c.ExecuteNonQuery(sql);

            }
            catch(Exception ex) {
                ErrorMessage = ex.Message;
            }

        }
    }

}
