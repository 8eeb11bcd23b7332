/*
 * Maps rows of the Menu table to an object and lists them, split by the Admin column.
 * GetMenuNotPublic returns rows where Admin is true, and GetMenuPublic returns those where it is
 * not. GetMenuById fills the properties from one row, and InsertMenu and UpdateMenu write them
 * back as SQL text. Each call creates its own DbConnector and catches any exception into
 * ErrorMessage, which sets HasErrors; list methods then return null.
 */
using System;
using System.Data;

namespace BusLayer
{
    public class busMenu:BusBase
    {
        private int _MenuId;
        public int MenuId
        {
            get { return _MenuId; }
            set { _MenuId = value; }
        }
        private string _MenuAd;
        public string MenuAd
        {
            get { return _MenuAd; }
            set { _MenuAd = value; }
        }

        private string _Url;
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        private string _IcerikTip;
        public string IcerikTip
        {
            get { return _IcerikTip; }
            set { _IcerikTip = value; }
        }
        private bool _Admin;
        public bool Admin
        {
            get { return _Admin; }
            set { _Admin = value; }
        }

        public DataTable GetMenuNotPublic()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                return dbc.ExecuteDataTable("SELECT * FROM Menu WHERE Admin = true");
            }
            catch (Exception ex)
            {
                ErrorMessage =ex.Message;
                return null;
            }
        }

        public DataTable GetMenuPublic()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // Under standard SQL comparison a row whose Admin is NULL matches neither this
                // filter nor Admin = true. Such a row appears in neither list and only in GetMenu.
                return dbc.ExecuteDataTable("SELECT * FROM Menu WHERE Admin <> true");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

        public void GetMenuById(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                // An id that is not a whole number becomes NULL, so nothing matches and the
                // properties stay as they were.
                DataTable dt = dbc.ExecuteDataTable("SELECT * FROM Menu WHERE MenuId = " + SqlValue.Number(id));
                if (dt.Rows.Count == 0)
                    return;
                // Fields are set in this order. A NULL Admin makes Convert.ToBoolean throw before
                // any field changes, while a NULL MenuId throws after Admin is already set.
                _Admin = Convert.ToBoolean(dt.Rows[0]["Admin"]);
                _MenuId = Convert.ToInt32(dt.Rows[0]["MenuId"]);
                _MenuAd = dt.Rows[0]["MenuAd"].ToString();
                _IcerikTip = dt.Rows[0]["IcerikTip"].ToString();
                _Url = dt.Rows[0]["Url"].ToString();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void InsertMenu()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                string query = "INSERT INTO Menu(MenuAd,Url,IcerikTip,Admin) VALUES(";
                query += "'" + SqlValue.Text(_MenuAd) + "',";
                query += "'" + SqlValue.Text(_Url) + "',";
                query += "'" + SqlValue.Text(_IcerikTip) + "',";
                // Admin goes in unquoted as True or False from bool.ToString.
                query += "" + _Admin+ ")";
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void UpdateMenu(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                string query = "UPDATE Menu SET MenuAd = '" + SqlValue.Text(_MenuAd) + "',";
                query += "Url='" + SqlValue.Text(_Url) + "',";
                query += "IcerikTip='" + SqlValue.Text(_IcerikTip) + "',";
                // Only MenuAd, Url, IcerikTip and Admin are rewritten. The row is chosen by the id
                // argument, not the MenuId property.
                query += "Admin=" + _Admin + " WHERE MenuId=" + SqlValue.Number(id);
                dbc.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public void DeleteMenu(string id)
        {
            try
            {
                DbConnector dbc = new DbConnector();
                dbc.ExecuteNonQuery("DELETE FROM Menu WHERE MenuId = " + SqlValue.Number(id));
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        public DataTable GetMenu()
        {
            try
            {
                DbConnector dbc = new DbConnector();
                return dbc.ExecuteDataTable("SELECT * FROM Menu");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }
    }
}
