/*
 * Code-behind for an admin page that links one product to other products as related ones. The
 * first load reads the product id from the query string into a hidden field, builds the category
 * drop-down and binds two repeaters: one for products not yet related and one for those already
 * related. Later postbacks read the id back from the hidden field. The two repeater command
 * handlers add or remove a RelatedProducts row and then call FillGridList again so both lists show
 * the change.
 */
using BelvaNor_Lib.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolmeMex.Admins.Modules.ProductRelatedProduct
{
    public partial class ProductRelatedProducts : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; postbacks keep the id in hf_ProductID and the lists
            // in view state. A missing or empty id query value sends the user back to the product
            // list.
            if (!this.Page.IsPostBack)
            {
                using (BGEntities entities = new BGEntities())
                {
                    if (Request.QueryString["id"] != null && Request.QueryString["id"] != "")
                    {
                        FillCategoriesList();
                        hf_ProductID.Value = Request.QueryString["id"];
                        FillGridList();
                    }
                    else
                    {
                        Response.Redirect("/Admins/Modules/Products/ProductList");
                    }
                }
            }
        }


        private void FillCategoriesList()
        {
            using (BGEntities entities = new BGEntities())
            {
                var query = entities.Categories.OrderBy(x => x.DisplayOrder);
                List<Category> categories = query.ToList();
                var allCategories = categories.ToList();

                // Filled depth-first: each root category (ParentCategoryId 0) is followed by all
                // of its descendants, so the drop-down reads as an indented tree order.
                List<Category> categoriesHierarchy = new List<Category>();

                var parentCategories = allCategories.ToList().Where(x => x.ParentCategoryId == 0).ToList();
                foreach (Category category in parentCategories)
                {
                    categoriesHierarchy.Add(category);
                    PopulateSublistItem2(category.Id, categoriesHierarchy, allCategories);

                }
                // Each entry's text is its full path, joined with " >> " and using the first
                // CategoryLanguages name of each level. For example, child B (parent id 1) under
                // root A (id 1) is shown as "A >> B".
                var newList = categoriesHierarchy.Select(c => new { c.Id, Name = string.Join(" >> ", GetCategoryBreadCrumb(c, allCategories).Select(b => b.CategoryLanguages.Select(l => l.CategoryName).FirstOrDefault())) }).ToList();

                ddlCategory.DataTextField = "Name";
                ddlCategory.DataValueField = "id";
                ddlCategory.DataSource = newList;
                ddlCategory.DataBind();
                // Inserted after DataBind because binding replaces the item list. An empty value
                // stands for no category filter.
                ddlCategory.Items.Insert(0, new ListItem("All", ""));
            }
        }


        /// <summary>
        /// Recursive step for FillCategoriesList: it appends the children of PageID, sorted by
        /// DisplayOrder, and after each child it recurses into that child's own children.
        /// </summary>
        void PopulateSublistItem2(int PageID, List<Category> categoriesHierarchy, IList<Category> allCategories)
        {

            foreach (Category category in allCategories.Where(x => x.ParentCategoryId == PageID).OrderBy(o => o.DisplayOrder).ToList())
            {
                categoriesHierarchy.Add(category);
                PopulateSublistItem2(category.Id, categoriesHierarchy, allCategories);
            }
        }



        /// <summary>
        /// Walks up the parent chain from the given category. It stops when no category has the
        /// parent id or when it reaches a deleted one, so a deleted ancestor cuts off the path
        /// above it. The list is reversed so the root comes first.
        /// </summary>
        public static IList<Category> GetCategoryBreadCrumb(Category category, IList<Category> allCategories)
        {
            if (category == null)
                throw new ArgumentNullException("category");

            var result = new List<Category>();
            var alreadyProcessedCategoryIds = new List<int>();

            while (category != null && !category.Deleted)
            {
                result.Add(category);

                alreadyProcessedCategoryIds.Add(category.Id);

                category = allCategories.Where(c => c.Id == category.ParentCategoryId).FirstOrDefault();
            }
            result.Reverse();

            return result;
        }


        void FillGridList()
        {
            using (BGEntities entities = new BGEntities())
            {
                // Throws if the hidden field does not hold an integer. Every handler below depends
                // on this value set in Page_Load.
                int productId = Convert.ToInt32(hf_ProductID.Value);

                // Ids already linked from this product in the ProductId1 to ProductId2 direction.
                // They are used to split products into the two repeaters.
                List<int> RelatedProducts_ID_List = entities.RelatedProducts.Where(r => r.ProductId1 == productId).Select(r => r.ProductId2).ToList();
                
                // Candidate list: all products not yet related, leaving out the product itself.
                // Only names with LanguageID 2 are used, sorted by that name. MainImage takes the
                // PhotoName of the product's first picture.
                var query = entities.Products.Join(entities.ProductLanguages, p => p.Id, x => x.ProductID, (p,x) => new { p, x })
                    .Where(h => RelatedProducts_ID_List.Contains((h.p.Id)) == false)
                    .Where(h => h.p.Id != productId && h.x.LanguageID == 2).OrderBy(h => h.x.ProductName)
                    .Select(h => new
                        {
                            Id = h.p.Id,
                            ProductName = h.x.ProductName,
                            Published = h.p.Published,
                            StockQuantity = h.p.StockQuantity,
                            MainImage = h.p.ProductPictures.FirstOrDefault().PhotoName
                        });
                var UnrelatedProducts = query.ToList();


                // Same projection as above, limited to products whose id is in the related-id
                // list.
                var relatedQuery = entities.Products.Join(entities.ProductLanguages, p => p.Id, x => x.ProductID, (p, x) => new { p, x })
                  .Where(h => RelatedProducts_ID_List.Contains(h.p.Id) && h.x.LanguageID == 2).OrderBy(h => h.x.ProductName)
                      .Select(h => new
                      {
                          Id = h.p.Id,
                          ProductName = h.x.ProductName,
                          Published = h.p.Published,
                          StockQuantity = h.p.StockQuantity,
                          MainImage = h.p.ProductPictures.FirstOrDefault().PhotoName
                      });

                var RelatedProducts = relatedQuery.ToList();


                Repeater_ProductsList.DataSource = UnrelatedProducts;
                Repeater_ProductsList.DataBind();

                Repeater_RelatedProductsList.DataSource = RelatedProducts;
                Repeater_RelatedProductsList.DataBind();
            }
        }

        protected void Repeater_RelatedProductsList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Delete":
                    using (BGEntities entities = new BGEntities())
                    {
                        // CommandArgument carries the id of the related product on the clicked
                        // row.
                        int UID = Convert.ToInt32(e.CommandArgument);
                        int productId = Convert.ToInt32(hf_ProductID.Value);
                        // Removes every row matching this product pair, not just the first one.
                        // Only rows with the current product as ProductId1 are affected.
                        entities.RelatedProducts.RemoveRange(entities.RelatedProducts.Where(x => x.ProductId1 == productId && x.ProductId2 == UID).ToList());
                        entities.SaveChanges();
                        // Rebinding makes the removed product show up again in the unrelated list.
                        FillGridList();
                    }
                    break;
            }

        }

        protected void Repeater_ProductsList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Select":
                    using (BGEntities entities = new BGEntities())
                    {
                        
                        int UID = Convert.ToInt32(e.CommandArgument);
                        // Adds one link from the current product (ProductId1) to the selected
                        // product (ProductId2).
                        RelatedProduct objRelatedProduct= new RelatedProduct();
                        objRelatedProduct.ProductId1 = Convert.ToInt32(hf_ProductID.Value);
                        objRelatedProduct.ProductId2 = UID;
                        entities.RelatedProducts.Add(objRelatedProduct);
                        entities.SaveChanges();
                        // Rebinding moves the selected product from the unrelated list to the
                        // related one.
                        FillGridList();

                    }
                    break;

            }

        }


    }
}
