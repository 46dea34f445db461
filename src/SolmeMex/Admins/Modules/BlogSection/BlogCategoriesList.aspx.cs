 /*
  * Admin list of blog categories bound to a repeater, with a delete command on each row and a
  * button that saves the display order typed into each row. Both the delete and the order save
  * write first and then rebind the repeater through GetCategories, so the page shows the stored
  * state.
  */
 using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using BelvaNor_Lib.EF;

namespace NorsaLor.Admins.Modules.BlogSection
{
    public partial class BlogCategoriesList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetCategories();
            }
        }

        public void GetCategories()
        {
            using (var _dbContext = new BGEntities())
            {
                // The repeater template binds to the projection's property names ID, CategoryName
                // and OrderBy. OrderBy carries DisplayOrder, and the query itself applies no
                // sorting.
                var _listBlogCategory = _dbContext.BlogCategories.
                    Select(x => new
                    {
                        ID = x.ID,
                        CategoryName = x.CategoryName,
                        OrderBy = x.DisplayOrder
                    }).ToList();

                Repeater_Categories.DataSource = _listBlogCategory;
                Repeater_Categories.DataBind();
            }
        }

        protected void Repeater_Categories_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // The command argument carries the category ID. An ID with no row is ignored, and in
            // that case the list is not rebound.
            if (e.CommandName == "Delete")
            {
                using (var _dbContext = new BGEntities())
                {
                    int CategoryID = Convert.ToInt32(e.CommandArgument);
                    BlogCategory category = _dbContext.BlogCategories.FirstOrDefault(x => x.ID == CategoryID);
                    if (category!=null)
                    {
                        _dbContext.BlogCategories.Remove(category);
                        _dbContext.SaveChanges();
                        GetCategories();
                    } // end if
                }// end using
            }// end if
        } // end func

        protected void Btn_SaveOrder_Click(object sender, EventArgs e)
        {
            SaveOrder();
            GetCategories();
        }

        /// <summary>
        /// Walks the repeater rows in order, reading each row's LblUID label as the category ID and
        /// its TxtOrderBy box as the new DisplayOrder. It saves after each row, so if a later row's
        /// non-numeric text makes Convert.ToInt32 throw, the rows before it stay saved.
        /// </summary>
        protected void SaveOrder()
        {
            using (var _dbContext = new BGEntities())
            {
                String message;
                for (int i = 0; i < Repeater_Categories.Items.Count; i++)
                {
                    TextBox TxtOrderBy = new TextBox();
                    Label LblUID = new Label();
                    TxtOrderBy = (TextBox)Repeater_Categories.Items[i].FindControl("TxtOrderBy");
                    LblUID = (Label)Repeater_Categories.Items[i].FindControl("LblUID");
                    int CategoryID = Convert.ToInt32(LblUID.Text);
                    var category = _dbContext.BlogCategories.FirstOrDefault(x => x.ID == CategoryID);
                    category.DisplayOrder = Convert.ToInt32(TxtOrderBy.Text);
                    _dbContext.SaveChanges();
                } // end for
                message = "Done, <br/> Pages Order saved";
                // The message holds a <br/> tag and is shown through the client-side MessageShow
                // function once the page loads.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "MessageShow('" + message + "');", true);
            }  // end using
        } // end func 
    }   // end class
}  // end namespace
