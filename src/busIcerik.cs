/*
 * Maps rows of the Icerik table to and from an object. The properties hold one row's column
 * values: the Insert and Update methods build SQL text from them, and GetIcerikById loads one row
 * back into them. The list methods return DataTables, and the list filtered by IcerikTip is
 * ordered by Sira. Each method creates its own DbConnector and catches any exception, storing its
 * message in ErrorMessage, which also sets HasErrors; list methods then return null. Nothing here
 * clears ErrorMessage, so HasErrors stays true after a later call that succeeds.
 */
using System;
using System.Data;

namespace BusLayer
{
    public class busIcerik:BusBase
    {
        private int _IcerikId;

        public int IcerikId
        {
            get { return _IcerikId; }
            set { _IcerikId = value; }
        }
        private string _IcerikBaslik;

        public string IcerikBaslik
        {
            get { return _IcerikBaslik; }
            set { _IcerikBaslik = value; }
        }
        private string _IcerikMetin;

        public string IcerikMetin
        {
            get { return _IcerikMetin; }
            set { _IcerikMetin = value; }
        }
        private string _IcerikResim;

        public string IcerikResim
        {
            get { return _IcerikResim; }
            set { _IcerikResim = value; }
        }
        private string _IcerikTip;

        public string IcerikTip
        {
            get { return _IcerikTip; }
            set { _IcerikTip = value; }
        }
        private int _Sira;

        public int Sira
        {
            get { return _Sira; }
            set { _Sira = value; }
        }
        
        public DataTable GetIcerikByTip(string tip)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // Rows come back sorted by Sira ascending. The type text goes through
                // SqlValue.Text, so a quote in O'Neil becomes O''Neil inside the literal.
                return dbc.ExecuteDataTable("SELECT * FROM Icerik WHERE IcerikTip = '" + SqlValue.Text(tip) + "' ORDER BY Sira");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

        public DataTable GetIcerik()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                return dbc.ExecuteDataTable("SELECT * FROM Icerik");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

        public void InsertIcerik()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // IcerikId is not in the column list, so the IcerikId property is ignored here. A
                // null text property becomes the empty literal '' because concatenating null
                // yields an empty string.
                string query = "INSERT INTO Icerik(IcerikBaslik,IcerikMetin,IcerikResim,IcerikTip,Sira) VALUES(";
                query += "'" + SqlValue.Text(_IcerikBaslik) + "',";
                query += "'" + SqlValue.Text(_IcerikMetin) + "',";
                query += "'" + SqlValue.Text(_IcerikResim) + "',";
                query += "'" + SqlValue.Text(_IcerikTip) + "',";
                query += _Sira.ToString() + ")";
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void UpdateIcerik(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                string query = "UPDATE Icerik SET IcerikBaslik = '" + SqlValue.Text(_IcerikBaslik) + "',";
                query += "IcerikMetin='" + SqlValue.Text(_IcerikMetin) + "',";
                query += "IcerikResim='" + SqlValue.Text(_IcerikResim) + "',";
                query += "IcerikTip='" + SqlValue.Text(_IcerikTip) + "',";
                // The id is written through SqlValue.Number, so 12 stays 12 and anything that is
                // not a whole number becomes NULL. Under standard SQL comparison, NULL matches no
                // row.
                query += "Sira=" + _Sira + " WHERE IcerikId=" + SqlValue.Number(id);
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void DeleteIcerik(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                dbc.ExecuteNonQuery("DELETE FROM Icerik WHERE IcerikId = " + SqlValue.Number(id));
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void GetIcerikById(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                DataTable dt = dbc.ExecuteDataTable("SELECT * FROM Icerik WHERE IcerikId = " + SqlValue.Number(id));
                // With no match, the method returns without touching any field or ErrorMessage, so
                // the properties keep whatever they held before the call.
                if (dt.Rows.Count == 0)
                    return;
                // Fields are assigned one by one, so an exception part-way, such as a NULL
                // IcerikId at Convert.ToInt32, leaves the earlier fields updated and the later
                // ones unchanged.
                _IcerikBaslik = dt.Rows[0]["IcerikBaslik"].ToString();
                _IcerikId = Convert.ToInt32(dt.Rows[0]["IcerikId"]);
                _IcerikMetin = dt.Rows[0]["IcerikMetin"].ToString();
                _IcerikResim = dt.Rows[0]["IcerikResim"].ToString();
                _IcerikTip = dt.Rows[0]["IcerikTip"].ToString();
                // Only Sira is checked for DBNull, because Convert.ToInt32 throws on DBNull. A
                // NULL Sira keeps the old value, while NULL text columns become empty strings
                // through DBNull.ToString.
                if (dt.Rows[0]["Sira"] != DBNull.Value)
                    _Sira = Convert.ToInt32(dt.Rows[0]["Sira"]);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }
}
