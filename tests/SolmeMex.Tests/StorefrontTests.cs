/*
 * Browser-driven storefront tests. Static helpers insert products, categories, attributes, orders
 * and blog posts with SQL statements. Each test then opens pages, posts back through named
 * controls and asserts on the returned HTML, the address reached and the rows written. A fresh
 * browser becomes a guest by adding to the cart or wishlist from a product page, and the guest's
 * customer id, read back from the LoginAsGuest cookie, keys the row queries. Names mostly come
 * from Db.Unique and are mostly checked with Contains or DoesNotContain, so listings may hold
 * other products as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace SolmeMex.Tests
{
    public class StorefrontTests
    {
        // ---- test data ----

        static int Product(string name, decimal price = 10, decimal oldPrice = 0, bool isNew = false, int? category = null, int brand = 0, int stock = 10)
        {
            // Builds a published product: the Product row, whose id comes back from RETURNING,
            // then a ProductLanguage row with LanguageID 2, one picture and one category mapping.
            // The descriptions, the SKU 'SKU-{id}' and the picture URL
            // '/Files/Products/{id}/{name}.jpg' are derived from the name and id, and later tests
            // look for exactly those strings. With no category given, a new category is made for
            // this product alone.
            int id = Db.Scalar<int>(@"INSERT INTO ""Product"" (""BrandID"", ""Price"", ""OldPrice"", ""DiscountPercentage"", ""StockQuantity"", ""MinStockQuantity"", ""DisplayOrder"",
                ""Published"", ""ShowOnHomePage"", ""MarkAsNew"", ""CreatedOnUtc"", ""UpdatedOnUtc"") VALUES (@p0, @p1, @p2, 0, @p3, 0, 0, true, false, @p4, now(), now()) RETURNING ""Id""",
                brand, price, oldPrice, stock, isNew);
            Db.Exec(@"INSERT INTO ""ProductLanguage"" (""ProductID"", ""LanguageID"", ""ProductName"", ""ShortDescription"", ""FullDescription"", ""Sku"")
                VALUES (@p0, 2, @p1, @p1 || ' in short', '<p>' || @p1 || ' in full</p>', 'SKU-' || @p0)", id, name);
            Db.Exec(@"INSERT INTO ""ProductPicture"" (""ProductID"", ""PhotoName"", ""PhotoTitle"", ""PhotoURL"", ""PhotoOrderBy"", ""PhotoTypeID"", ""Publish"", ""AddedBy"", ""DateAdded"", ""ModifiedBy"", ""DateModified"")
                VALUES (@p0, @p1 || '.jpg', @p1, '/Files/Products/' || @p0 || '/' || @p1 || '.jpg', 1, 1, true, 1, now(), 1, now())", id, name);
            Db.Exec(@"INSERT INTO ""Product_Category_Mapping"" VALUES (@p0, @p1, 0)", id, category ?? Category(Db.Unique("Cat")));
            return id;
        }

        static int Category(string name)
        {
            // Creates a published category that is neither in the top menu nor on the home page,
            // names it under LanguageID 2 and returns its id.
            int id = Db.Scalar<int>(@"INSERT INTO ""Category"" (""ParentCategoryId"", ""IncludeInTopMenu"", ""Published"", ""ShowOnHomePage"", ""DisplayOrder"", ""CreatedOnUtc"", ""UpdatedOnUtc"")
                VALUES (0, false, true, false, 0, now(), now()) RETURNING ""Id""");
            Db.Exec(@"INSERT INTO ""CategoryLanguage"" (""CategoryID"", ""LanguageID"", ""CategoryName"") VALUES (@p0, 2, @p1)", id, name);
            return id;
        }

        /// <summary>An attribute of the product shown with the control type (1 drop-down, 5 colour, 6 size) and its values; returns the attribute's id.</summary>
        static int Option(int productId, string attributeName, int controlType, params (string name, string rgb)[] values)
        {
            int attribute = Db.Scalar<int>(@"INSERT INTO ""ProductAttribute"" (""isActive"", ""DateCreated"", ""DateModified"") VALUES (true, now(), now()) RETURNING ""Id""");
            Db.Exec(@"INSERT INTO ""ProductAttributeLanguage"" VALUES (@p0, 2, @p1, NULL)", attribute, attributeName);
            // The mapping's DisplayOrder reuses the control type, so attributes added with types
            // 5, 6 and 1 get DisplayOrder 5, 6 and 1.
            int mapping = Db.Scalar<int>(@"INSERT INTO ""Product_ProductAttribute_Mapping"" (""ProductId"", ""ProductAttributeId"", ""AttributeControlTypeId"", ""DisplayOrder"") VALUES (@p0, @p1, @p2, @p2) RETURNING ""Id""", productId, attribute, controlType);
            // Every value gets DisplayOrder 1. The rgb may be null, as the size and volume options
            // in the cart test pass it.
            foreach (var v in values)
                Db.Exec(@"INSERT INTO ""ProductAttributeValue"" (""ProductAttributeMappingId"", ""Name"", ""ColorSquaresRgb"", ""DisplayOrder"") VALUES (@p0, @p1, @p2, 1)", mapping, v.name, v.rgb);
            return attribute;
        }

        static void Sell(int productId, int quantity)
        {
            // Records one sale as a new role-3 buyer with an address, an order and a single order
            // item. Only ProductId and Quantity vary between calls, and the money columns are
            // fixed at 0 and 1.
            int customer = Db.CreateUser(Db.Unique("buyer"), "pass", 3);
            int address = Db.Scalar<int>(@"INSERT INTO ""Address"" (""CountryId"", ""CreatedOnUtc"") VALUES (32, now()) RETURNING ""Id""");
            // RETURNING gives OrderUID, which becomes the order item's OrderId. Billing and
            // shipping share the one address.
            int order = Db.Scalar<int>(@"INSERT INTO ""Order"" (""OrderGuid"", ""CustomerId"", ""StoreId"", ""CustomerLanguageId"", ""BillingAddressId"", ""ShippingAddressId"", ""OrderStatusId"",
                ""ShippingStatusId"", ""PaymentStatusId"", ""ShippingProviderID"", ""OrderSubtotalExclTax"", ""OrderSubTotalDiscountExclTax"", ""OrderShippingExclTax"", ""OrderDiscount"", ""OrderTotal"", ""CreatedOnUtc"")
                VALUES (@p0, @p1, 1, 1, @p2, @p2, 1, 1, 1, 0, 0, 0, 0, 0, 0, now()) RETURNING ""OrderUID""", Guid.NewGuid(), customer, address);
            Db.Exec(@"INSERT INTO ""OrderItem"" (""OrderItemGuid"", ""OrderId"", ""ProductId"", ""Quantity"", ""UnitPriceExclTax"", ""PriceExclTax"") VALUES (@p0, @p1, @p2, @p3, 1, 1)",
                Guid.NewGuid(), order, productId, quantity);
        }

        /// <summary>Sells the product on more orders than any other product is on.</summary>
        static void SellMost(int productId)
        {
            // This is the largest number of OrderItem rows held by any one product, or 0 when the
            // table is empty.
            int most = Db.Scalar<int>(@"SELECT coalesce(max(n), 0) FROM (SELECT count(*) AS n FROM ""OrderItem"" GROUP BY ""ProductId"") s");
            // The loop runs most + 1 times, each time one order of quantity 1. If the top product
            // has 4 order rows, this adds 5, so the given product ends with strictly the most rows
            // whatever the quantities.
            for (int i = 0; i <= most; i++) Sell(productId, 1);
        }

        /// <summary>
        /// Inserts a blog post with LangID 1, its brief and details derived from the name. By
        /// default it is published and kept off the home page. The BlogUID is returned.
        /// </summary>
        static int Blog(string name, int category, int author, bool published = true, bool home = false) =>
            Db.Scalar<int>(@"INSERT INTO ""Blog"" (""name"", ""Brief"", ""Details"", ""CategoryID"", ""LangID"", ""CurrencyID"", ""isPublished"", ""ShowInHomePage"", ""image"", ""imageThumb"", ""UserID"", ""AddDate"", ""ModifiedDate"")
                VALUES (@p0, @p0 || ' brief', '<p>' || @p0 || ' details</p>', @p1, 1, 1, @p2, @p3, 'b.jpg', 'bt.jpg', @p4, now(), now()) RETURNING ""BlogUID""", name, category, published, home, author);

        static int BlogCategory(string name) =>
            Db.Scalar<int>(@"INSERT INTO ""BlogCategory"" (""CategoryName"", ""DisplayOrder"", ""AddDate"", ""AddedBy"", ""ModifiedDate"", ""ModifiedBy"") VALUES (@p0, 0, now(), 1, now(), 1) RETURNING ""ID""", name);

        /// <summary>
        /// Builds a product page address from the id and the lower-cased name, e.g. 42 and "Rose
        /// Oil" give /Language/En/ProductDetails/42/rose oil.
        /// </summary>
        static string Details(int id, string name) => $"/Language/En/ProductDetails/{id}/{name.ToLower()}";

        // ---- browsing helpers ----

        /// <summary>The postback target of the first link in the first element matching css whose text contains text.</summary>
        static string Link(Browser b, string css, string text)
        {
            // The match is by visible text or by an exact title attribute, so links showing only
            // an icon can be found by title. First throws when nothing matches, failing the test
            // at once.
            var element = b.Doc.QuerySelectorAll(css).First(e => e.TextContent.Contains(text) || e.GetAttribute("title") == text);
            // When the matched element is not an anchor itself, the first descendant anchor whose
            // href calls __doPostBack is used.
            var a = element.LocalName == "a" ? element : element.QuerySelectorAll("a").First(x => (x.GetAttribute("href") ?? "").Contains("__doPostBack"));
            // The first quoted argument of __doPostBack is the event target. For example, an href
            // holding __doPostBack('ctl00$Main$Lnk','') yields ctl00$Main$Lnk, which the tests
            // pass to Submit.
            return Regex.Match(a.GetAttribute("href"), @"__doPostBack\('([^']+)'").Groups[1].Value;
        }

        /// <summary>
        /// The cookie value holds GuestID=&lt;digits&gt;. A browser that never became a guest has
        /// no such cookie, and the indexer then gives null, so this throws.
        /// </summary>
        internal static int GuestId(Browser b) =>
            int.Parse(Regex.Match(b.Cookies.GetCookies(new Uri(Browser.Root))["LoginAsGuest"].Value, @"GuestID=(\d+)").Groups[1].Value);

        /// <summary>A visitor who put the product in the cart from its page, and so became a guest.</summary>
        static async Task<(Browser b, int guest)> Guest(int productId, string name)
        {
            // Adding to the cart from the product page is how the tests turn a fresh browser into
            // a guest. The cookie set by that post is read right after.
            var b = await new Browser().Get(Details(productId, name));
            await b.Submit("Btn_AddToshoppingCart");
            return (b, GuestId(b));
        }

        /// <summary>
        /// This counts rows, not quantities. The wishlist tests look for type 0 and the cart tests
        /// for type 1, so one guest can hold the same product under both.
        /// </summary>
        static int CartRows(int customer, int product, int type) =>
            Db.Scalar<int>(@"SELECT count(*) FROM ""ShoppingCartItem"" WHERE ""CustomerId"" = @p0 AND ""ProductId"" = @p1 AND ""ShoppingCartTypeId"" = @p2", customer, product, type);

        /// <summary>
        /// Only product-detail links inside .product cards under the given section are taken, in
        /// document order, which the sort test relies on.
        /// </summary>
        static string[] Names(Browser b, string css) => b.Doc.QuerySelectorAll(css + " .product a[href*='ProductDetails']").Select(a => a.TextContent).ToArray();

        // ---- home page and masters ----

        [Fact]
        public async Task Home_page_shows_its_cms_texts_slides_featured_products_and_package_pictures()
        {
            // Seeds a slide, a product in category 37 and one in its own category. The first
            // product's picture is then marked with PhotoTypeID 2 and ShowInHome, so it is
            // expected under .packages.
            string slide = Db.Unique("Slide"), featured = Db.Unique("Featured"), other = Db.Unique("Other");
            Db.Exec(@"INSERT INTO ""HomeSlide"" (""SlideTitle"", ""SlidePhotoName"", ""SlideURL"", ""SlideButtonTitle"", ""SlideCategoryNo"", ""SlideOrderBy"", ""LangID"") VALUES (@p0, 's.jpg', '/x', 'Go', 1, 1, 2)", slide);
            int id = Product(featured, category: 37);
            Product(other);
            Db.Exec(@"UPDATE ""ProductPicture"" SET ""PhotoTypeID"" = 2, ""ShowInHome"" = true WHERE ""ProductID"" = @p0", id);

            // Requesting /Language/En is expected to end at /Language/En/, with the trailing
            // slash.
            var b = await new Browser().Get("/Language/En");
            Assert.EndsWith("/Language/En/", b.Url.AbsolutePath);
            Assert.Equal("Sample Shop | Beauty and care products", b.Doc.Title.Trim());
            Assert.NotNull(b.Doc.QuerySelector("meta[property='og:title'][content='Sample Shop | Beauty and care products']"));
            foreach (var text in new[] { "Free delivery on orders over 500 EGP", "Who We Are", "Shop with confidence", "trusted beauty and care brands", "Quick Links", slide })
                Assert.Contains(text, b.Html);
            Assert.Contains(featured, Names(b, ".all-products"));
            Assert.DoesNotContain(other, Names(b, ".all-products"));
            Assert.NotNull(b.Doc.QuerySelector($".packages img[src='/Files/Products/{id}/{featured}.jpg']"));
            // Only an upper bound of three blog cards is asserted, whatever number of posts exist.
            Assert.True(b.Doc.QuerySelectorAll(".blog-area .blog").Length <= 3);
            // A fresh browser has no guest cookie, so the login icon shows and the account icon
            // does not. The mini-cart test expects the reverse for a guest.
            Assert.NotNull(b.Doc.QuerySelector("a[id$=LoginIcon]"));
            Assert.Null(b.Doc.QuerySelector("a[id$=AccountIcon]"));
        }

        /// <summary>
        /// Plain has no flags, fresh is marked new, and sale has an old price above its price. Best
        /// is given strictly the most order rows by SellMost.
        /// </summary>
        [Fact]
        public async Task Home_product_tabs_show_all_new_on_sale_and_best_seller_products()
        {
            string plain = Db.Unique("Plain"), fresh = Db.Unique("Fresh"), sale = Db.Unique("Sale");
            Product(plain, category: 37);
            int freshId = Product(fresh, isNew: true, category: 37);
            Product(sale, price: 8, oldPrice: 12, category: 37);
            // Fresh gets one order of 100000 units. It is expected in the .best-sellers block,
            // while the best-seller tab below must list only the product on the most orders, so
            // the two listings are expected to rank differently.
            Sell(freshId, 100000);
            string best = Db.Unique("Best");
            SellMost(Product(best, category: 37));

            var b = await new Browser().Get("/Language/En/");
            // The default tab is checked with Subset, because it may also hold other products.
            Assert.Subset(new HashSet<string>(Names(b, ".tab-products")), new HashSet<string> { plain, fresh, sale });
            Assert.Contains(fresh, Names(b, ".new-products"));
            Assert.DoesNotContain(plain, Names(b, ".new-products"));
            Assert.Contains(fresh, Names(b, ".best-sellers"));

            // Each button posts back and re-renders .tab-products. The checks use this test's
            // names only, except the best-seller tab, which must equal exactly one name.
            await b.Submit("Btn_NewProduct");
            Assert.Contains(fresh, Names(b, ".tab-products"));
            Assert.DoesNotContain(plain, Names(b, ".tab-products"));
            await b.Submit("Btn_ItemSales");
            Assert.Contains(sale, Names(b, ".tab-products"));
            Assert.DoesNotContain(plain, Names(b, ".tab-products"));
            await b.Submit("Btn_BestSeller");
            // This is an exact match: best has more order rows than any other product, and nothing
            // else may appear in this tab.
            Assert.Equal(new[] { best }, Names(b, ".tab-products"));
            await b.Submit("Btn_AllProduct");
            Assert.Contains(plain, Names(b, ".tab-products"));
        }

        /// <summary>
        /// A plain visitor and a guest both post the wishlist link from a listing. Both must land
        /// on the register page, and no type 0 row may be stored for the guest.
        /// </summary>
        [Fact]
        public async Task Wishlist_from_a_listing_sends_visitors_and_guests_to_register_and_stores_nothing()
        {
            string name = Db.Unique("Wish");
            int id = Product(name, category: 37);
            var b = await new Browser().Get("/Language/En/");
            await b.Submit(Link(b, ".all-products .product", name));
            Assert.EndsWith("/Language/En/Customers/CustomerRegister", b.Url.AbsolutePath);

            var (guest, guestId) = await Guest(id, name);
            // The product was put in category 37, so its card appears in this shop grid.
            await guest.Get("/Language/En/ShopProducts/Shop/37");
            await guest.Submit(Link(guest, ".grid .product", name));
            Assert.EndsWith("/Language/En/Customers/CustomerRegister", guest.Url.AbsolutePath);
            Assert.Equal(0, CartRows(guestId, id, 0));
        }

        [Fact]
        public async Task Header_search_opens_the_shop_on_the_category_of_the_first_matching_product()
        {
            string word = Db.Unique("Lotus"), mate = Db.Unique("Mate"), stranger = Db.Unique("Stranger");
            int cat = Category(Db.Unique("SearchCat"));
            // Only this product's name holds the search word. Mate shares its category without the
            // word, and stranger sits in another category.
            Product(word + " Balm", category: cat);
            Product(mate, category: cat);
            Product(stranger);

            // Both pages carry the header search but post it through different controls.
            foreach (var (page, button) in new[] { ("/Language/En/", "Btn_Search"), ("/Language/En/AboutUs", "LinkButton1") })
            {
                var b = await new Browser().Get(page);
                await b.Submit(button, new Dictionary<string, string> { ["Txt_Search"] = word });
                // The search must redirect to the shop of the first match's category and list that
                // whole category. That is why mate, which lacks the word, still appears and
                // stranger does not.
                Assert.Equal($"/Language/En/ShopProducts/Shop/{cat}", b.Url.AbsolutePath);
                // Both sides are sorted, since the grid order is not under test here.
                Assert.Equal(new[] { word + " Balm", mate }.OrderBy(x => x), Names(b, ".grid").OrderBy(x => x));
            }
        }

        [Fact]
        public async Task Mini_cart_counts_and_lists_the_guest_lines_and_removes_only_the_guests_own_line()
        {
            // Guest A adds both products and guest B only the first, so the first product sits in
            // two guests' carts.
            string name = Db.Unique("Cart"), second = Db.Unique("Cart");
            int id = Product(name, price: 25), id2 = Product(second);
            var (a, guestA) = await Guest(id, name);
            await a.Get(Details(id2, second));
            await a.Submit("Btn_AddToshoppingCart");
            var (other, guestB) = await Guest(id, name);

            await a.Get("/Language/En/");
            // Lbl_CartNum counts A's two lines, and Lbl_Reset is expected to be absent while the
            // cart has lines.
            Assert.Equal("2", a.Text("[id$=Lbl_CartNum]"));
            Assert.Null(a.Doc.QuerySelector("[id$=Lbl_Reset]"));
            Assert.NotNull(a.Doc.QuerySelector("a[id$=AccountIcon]"));
            // A price of 25 at quantity 1 renders as "1 x 25.00".
            Assert.Contains("1 x 25.00", a.Doc.QuerySelectorAll(".mini-cart-item").First(e => e.TextContent.Contains(name)).TextContent);
            // Removing from A's mini cart must delete only A's type 1 row. B's row for the same
            // product stays, so removal is keyed by customer as well as product.
            await a.Submit(Link(a, ".mini-cart-item", name));
            Assert.Equal(0, CartRows(guestA, id, 1));
            Assert.Equal(1, CartRows(guestB, id, 1));
            Assert.Equal("1", a.Text("[id$=Lbl_CartNum]"));

            // The second removal is made from another page. Once the cart is empty, Lbl_Reset
            // appears with 0.
            await a.Get("/Language/En/AboutUs");
            await a.Submit(Link(a, ".mini-cart-item", second));
            Assert.Equal(0, CartRows(guestA, id2, 1));
            Assert.Equal("0", a.Text("[id$=Lbl_Reset]"));
        }

        [Fact]
        public async Task Footer_contact_form_mails_the_message_to_the_shop_and_clears_the_fields()
        {
            string text = Db.Unique("Hello shop ");
            var b = await new Browser().Get("/Language/En/OurMission");
            // The message ends with a markup tag so that the mail can be checked for HTML
            // encoding.
            await b.Submit("Btn_Send", new Dictionary<string, string> { ["txtname"] = "Mona Adel", ["txtMobile"] = "0100", ["txtmail"] = "mona@solmemex.test", ["txtRequirement"] = text + " <b>" });
            // The mail is looked up by this test's message text.
            string mail = Mailbox.Find(text).FirstOrDefault();
            Assert.NotNull(mail);
            Assert.Contains("To: contact@solmemex.test", mail);
            Assert.Contains("Subject: Sample Shop - Contact Us", mail);
            Assert.Contains("Mona Adel", mail);
            // The posted <b> must arrive encoded as &lt;b&gt;, not as markup.
            Assert.Contains("&lt;b&gt;", mail);
            // After a send, the name field must be empty; a missing value attribute counts as
            // empty.
            Assert.Equal("", b.Doc.QuerySelector("[name$=txtname]").GetAttribute("value") ?? "");
        }

        [Fact]
        public async Task Footer_contact_form_refuses_missing_fields_and_a_bad_email()
        {
            string text = Db.Unique("Never sent ");
            var b = await new Browser().Get("/Language/En/OurVision");
            // The first post leaves the name empty and the second gives a malformed email; neither
            // may produce mail.
            await b.Submit("Btn_Send", new Dictionary<string, string> { ["txtname"] = "", ["txtMobile"] = "0100", ["txtmail"] = "a@b.test", ["txtRequirement"] = text });
            await b.Submit("Btn_Send", new Dictionary<string, string> { ["txtname"] = "Ali", ["txtMobile"] = "0100", ["txtmail"] = "not-a-mail", ["txtRequirement"] = text });
            Assert.Null(Mailbox.Find(text).FirstOrDefault());
            // On refusal, the typed value is kept in the field.
            Assert.Equal("not-a-mail", b.Doc.QuerySelector("[name$=txtmail]").GetAttribute("value"));
        }

        // ---- shop ----

        [Fact]
        public async Task Shop_lists_the_category_of_its_route_counts_and_sorts_it()
        {
            int cat = Category(Db.Unique("ShopCat")), brand = CatalogueTests.Brand(Db.Unique("ShopBrand"));
            string a = Db.Unique("Alpha"), z = Db.Unique("Zeta"), m = Db.Unique("Mid");
            // With prices 5, 20 and 30 for z, m and a, the order z, m, a is ascending price and a,
            // m, z is descending price.
            Product(z, price: 5, category: cat, brand: brand);
            Product(a, price: 30, category: cat, brand: brand);
            Product(m, price: 20, category: cat, brand: brand);
            // This product is in its own category and must not be counted.
            Product(Db.Unique("Elsewhere"));

            var b = await new Browser().Get($"/Language/En/ShopProducts/Shop/{cat}");
            // Both the count label and the grid give 3, with the unrelated product left out.
            Assert.Equal("3", b.Text("[id$=LblProductCount]"));
            Assert.Equal(3, Names(b, ".grid").Length);
            // The drop-down posts back with its selected value. Values 2 and 3 must both give z,
            // m, a, and value 4 must give a, m, z.
            await b.Submit("DDl_OrderList", new Dictionary<string, string> { ["DDl_OrderList"] = "2" });
            Assert.Equal(new[] { z, m, a }, Names(b, ".grid"));
            await b.Submit("DDl_OrderList", new Dictionary<string, string> { ["DDl_OrderList"] = "3" });
            Assert.Equal(new[] { z, m, a }, Names(b, ".grid"));
            await b.Submit("DDl_OrderList", new Dictionary<string, string> { ["DDl_OrderList"] = "4" });
            Assert.Equal(new[] { a, m, z }, Names(b, ".grid"));
            // The same three products are also rendered in the .list view.
            Assert.Equal(3, Names(b, ".list").Length);
        }

        [Fact]
        public async Task Shop_category_links_show_one_category_and_all_products_shows_every_category()
        {
            string catName = Db.Unique("Linked"), inside = Db.Unique("Inside"), outside = Db.Unique("Outside");
            int cat = Category(catName), brand = CatalogueTests.Brand(Db.Unique("LinkedBrand"));
            // Both products share a brand, but only inside is in the new category; outside gets
            // its own category from Product.
            Product(inside, category: cat, brand: brand);
            Product(outside, brand: brand);

            var b = await new Browser().Get("/Language/En/ShopProducts/Shop");
            Assert.Contains(inside, Names(b, ".grid"));
            Assert.Contains(outside, Names(b, ".grid"));
            // The category's postback link in the filter list is picked by its name.
            await b.Submit(Link(b, ".shop-filters li", catName));
            Assert.Contains(inside, Names(b, ".grid"));
            Assert.DoesNotContain(outside, Names(b, ".grid"));
            // Btn_GetAllProduct must undo the category filter.
            await b.Submit("Btn_GetAllProduct");
            Assert.Contains(outside, Names(b, ".grid"));
        }

        [Fact]
        public async Task Shop_filters_branded_products_by_price_by_colour_and_by_brand()
        {
            string cheap = Db.Unique("Cheap"), dear = Db.Unique("Dear"), colour = "#" + Db.Unique("").Substring(0, 6), colourName = Db.Unique("Tint"), brandName = Db.Unique("Maker");
            // Cheap costs 40 and has one brand. Dear costs 400, has another brand and carries a
            // type 5 colour option with the rgb value.
            Product(cheap, price: 40, brand: CatalogueTests.Brand(brandName));
            Option(Product(dear, price: 400, brand: CatalogueTests.Brand(Db.Unique("Other"))), "Colour", 5, (colourName, colour));

            var b = await new Browser().Get("/Language/En/ShopProducts/Shop");
            // The range text goes to TxtAmount, which posts back itself. 40 lies inside 0–100 and
            // 400 lies outside.
            await b.Submit("TxtAmount", new Dictionary<string, string> { ["TxtAmount"] = "0  100" });
            Assert.Contains(cheap, Names(b, ".grid"));
            Assert.DoesNotContain(dear, Names(b, ".grid"));
            // Each filter is applied after a reset with Btn_GetAllProduct, so the filters are
            // checked one at a time.
            await b.Submit("Btn_GetAllProduct");
            // The colour filter link is matched by the value name, shown as its text or title.
            await b.Submit(Link(b, ".shop-filters a", colourName));
            Assert.Contains(dear, Names(b, ".grid"));
            Assert.DoesNotContain(cheap, Names(b, ".grid"));
            await b.Submit("Btn_GetAllProduct");
            await b.Submit(Link(b, ".shop-filters li", brandName));
            Assert.Contains(cheap, Names(b, ".grid"));
            Assert.DoesNotContain(dear, Names(b, ".grid"));
        }

        // ---- product page ----

        [Fact]
        public async Task Product_page_shows_details_pictures_related_products_reviews_and_counts_visits()
        {
            string name = Db.Unique("Detail"), related = Db.Unique("Related"), catName = Db.Unique("DetailCat");
            int cat = Category(catName);
            // The product costs 12.5 with an old price of 15. Related shares its category and is
            // linked to it through RelatedProduct.
            int id = Product(name, price: 12.5m, oldPrice: 15, category: cat), relatedId = Product(related, category: cat);
            Db.Exec(@"INSERT INTO ""RelatedProduct"" VALUES (@p0, @p1)", id, relatedId);
            int reviewer = Db.CreateUser(Db.Unique("rev"), "pass", 3);
            // This adds a rating-4 review by a role-3 customer, whose text must show under
            // .reviews.
            Db.Exec(@"INSERT INTO ""ProductReview"" (""ProductId"", ""CustomerId"", ""Rating"", ""ReviewText"", ""CreatedOnUtc"") VALUES (@p0, @p1, 4, 'Lovely smell', now())", id, reviewer);

            var b = await new Browser().Get(Details(id, name));
            Assert.Equal(name, b.Doc.Title.Trim());
            Assert.Equal(name, b.Text(".product-info h1"));
            // 12.5 must appear as "12.50" in the first word of the price text, while the
            // product:price:amount meta below carries "12.5000".
            Assert.Equal("12.50", b.Text(".product-info .price").Split(' ')[0]);
            Assert.Equal("SKU-" + id, b.Text(".sku"));
            Assert.Equal(catName, b.Text(".category"));
            Assert.Contains(name + " in full", b.Text(".full-description"));
            Assert.NotNull(b.Doc.QuerySelector($".product-images img[src='/Files/Products/{id}/{name}.jpg']"));
            Assert.Equal(new[] { related }, Names(b, ".related-products"));
            Assert.Contains("Lovely smell", b.Text(".reviews"));
            Assert.NotNull(b.Doc.QuerySelector("meta[property='product:price:amount'][content='12.5000']"));
            // A second, separate browser opens the page, so VisitorCounter reaches 2: one count
            // per request across both browsers.
            await new Browser().Get(Details(id, name));
            Assert.Equal(2, Db.Scalar<int>(@"SELECT ""VisitorCounter"" FROM ""Product"" WHERE ""Id"" = @p0", id));
            // the name in the address is shown as text; a product without a category opens too
            Assert.Equal("fish<chips", (await b.Get($"/Language/En/ProductDetails/{id}/fish%3Cchips")).Text("[id$=LblHeaderLink]"));
            // Removing related's only category mapping checks that a product without a category
            // still renders.
            Db.Exec(@"DELETE FROM ""Product_Category_Mapping"" WHERE ""ProductId"" = @p0", relatedId);
            Assert.Equal(related, (await b.Get(Details(relatedId, related))).Text(".product-info h1"));
        }

        [Fact]
        public async Task A_visitor_adds_to_cart_with_options_and_becomes_a_guest_and_the_same_line_grows_on_the_next_add()
        {
            string name = Db.Unique("Options");
            int id = Product(name, stock: 50);
            // Three attributes with control types 5, 6 and 1, two values each. The returned
            // ProductAttribute ids are the ones that must appear in the saved JSON.
            int colour = Option(id, "Colour", 5, ("Red", "#ff0000"), ("Blue", "#0000ff")), size = Option(id, "Size", 6, ("Small", null), ("Large", null)), volume = Option(id, "Volume", 1, ("50 ml", null), ("100 ml", null));
            // Finds a value's id by name across this product's attribute mappings; the drop-down
            // posts this id as its value.
            int ValueId(string valueName) => Db.Scalar<int>(@"SELECT v.""Id"" FROM ""ProductAttributeValue"" v JOIN ""Product_ProductAttribute_Mapping"" m ON m.""Id"" = v.""ProductAttributeMappingId"" WHERE m.""ProductId"" = @p0 AND v.""Name"" = @p1", id, valueName);

            var b = await new Browser().Get(Details(id, name));
            // a ticked radio button posts its group's name with its own value
            (string, string) Tick(string label)
            {
                // The radio is found through the label whose for attribute names its id and whose
                // text matches exactly.
                var radio = b.Doc.QuerySelectorAll("input[type=radio]").First(r => b.Doc.QuerySelector($"label[for='{r.Id}']")?.TextContent == label);
                return (radio.GetAttribute("name"), radio.GetAttribute("value"));
            }
            // Blue and Large come from the radios, 100 ml comes by its value id through
            // DropDownList1, and the quantity is 3.
            var values = new[] { Tick("Blue"), Tick("Large"), ("DropDownList1", ValueId("100 ml").ToString()), ("TxtQty", "3") }.ToDictionary(v => v.Item1, v => v.Item2);
            await b.Submit("Btn_AddToshoppingCart", values);
            Assert.EndsWith("/Language/En/Customers/Cart", b.Url.AbsolutePath);
            int guest = GuestId(b);
            // The new guest must be active, flagged IsGuest and given a generated username with
            // the guest suffix, and it is then checked to be mapped to role 3.
            Assert.True(Db.Scalar<bool>(@"SELECT ""IsGuest"" AND ""Active"" AND ""Username"" LIKE '%@guest.example' FROM ""Customer"" WHERE ""Id"" = @p0", guest));
            Assert.Equal(3, Db.Scalar<int>(@"SELECT ""CustomerRole_Id"" FROM ""Customer_CustomerRole_Mapping"" WHERE ""Customer_Id"" = @p0", guest));
            Assert.Equal(3, Db.Scalar<int>(@"SELECT ""Quantity"" FROM ""ShoppingCartItem"" WHERE ""CustomerId"" = @p0 AND ""ShoppingCartTypeId"" = 1", guest));
            string json = Db.Scalar<string>(@"SELECT ""AttributesJSON"" FROM ""ShoppingCartItem"" WHERE ""CustomerId"" = @p0", guest);
            // Each attribute is saved with its name and chosen value id. freeTextValue holds the
            // rgb for the colour and the value name for size and drop-down.
            Assert.Contains($"\"attributeId\":{colour},\"attributeName\":\"Colour\",\"attributeValueId\":{ValueId("Blue")},\"freeTextValue\":\"#0000ff\"", json);
            Assert.Contains($"\"attributeId\":{size},\"attributeName\":\"Size\",\"attributeValueId\":{ValueId("Large")},\"freeTextValue\":\"Large\"", json);
            Assert.Contains($"\"attributeId\":{volume},\"attributeName\":\"Volume\",\"attributeValueId\":{ValueId("100 ml")},\"freeTextValue\":\"100 ml\"", json);

            // The same selection added again must grow the existing row from 3 to 6, not add a
            // second row, and the browser must keep the same guest.
            await b.Get(Details(id, name));
            await b.Submit("Btn_AddToshoppingCart", values);
            Assert.Equal(6, Db.Scalar<int>(@"SELECT sum(""Quantity"") FROM ""ShoppingCartItem"" WHERE ""CustomerId"" = @p0 AND ""ShoppingCartTypeId"" = 1", guest));
            Assert.Equal(1, CartRows(guest, id, 1));
            Assert.Equal(guest, GuestId(b));
        }

        [Fact]
        public async Task A_quantity_above_the_stock_is_cut_to_the_stock()
        {
            string name = Db.Unique("Stock");
            int id = Product(name, stock: 4);
            var b = await new Browser().Get(Details(id, name));
            // TxtQty posts back on change, and 9 against a stock of 4 must come back as 4.
            await b.Submit("TxtQty", new Dictionary<string, string> { ["TxtQty"] = "9" });
            Assert.Equal("4", b.Doc.QuerySelector("[name$=TxtQty]").GetAttribute("value"));
        }

        [Fact]
        public async Task Wishlist_from_the_product_page_first_makes_a_guest_then_stores_the_product()
        {
            string name = Db.Unique("WishPage");
            int id = Product(name);
            var b = await new Browser().Get(Details(id, name));
            // A visitor adding to the wishlist is first made a guest. The product is then stored
            // as a type 0 row and the browser lands on the wishlist.
            await b.Submit("Btn_AddToWishlist");
            Assert.EndsWith("/Language/En/Customers/Wishlist", b.Url.AbsolutePath);
            int guest = GuestId(b);
            Assert.Equal(1, CartRows(guest, id, 0));

            string other = Db.Unique("WishPage");
            int otherId = Product(other);
            // A second product added by the same guest goes into the same wishlist.
            await b.Get(Details(otherId, other));
            await b.Submit("Btn_AddToWishlist");
            Assert.EndsWith("/Language/En/Customers/Wishlist", b.Url.AbsolutePath);
            Assert.Equal(1, CartRows(guest, otherId, 0));
        }

        [Fact]
        public async Task A_guest_rates_and_reviews_a_product_and_sees_the_review()
        {
            string name = Db.Unique("Rated"), text = Db.Unique("Great cream ");
            int id = Product(name);
            var (b, guest) = await Guest(id, name);
            await b.Get(Details(id, name));
            // Submitting with no star chosen must store nothing.
            await b.Submit("Btn_RatingStars", new Dictionary<string, string> { ["TxtCommentRate"] = "no star" });
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""ProductReview"" WHERE ""ProductId"" = @p0", id));

            // The star control posts back with the rating as its event argument, and the submit
            // that follows saves rating 4 with the text for this guest.
            await b.Submit("RatingProduct", argument: "4");
            await b.Submit("Btn_RatingStars", new Dictionary<string, string> { ["TxtCommentRate"] = text });
            Assert.Equal(4, Db.Scalar<int>(@"SELECT ""Rating"" FROM ""ProductReview"" WHERE ""ProductId"" = @p0 AND ""CustomerId"" = @p1 AND ""ReviewText"" = @p2", id, guest, text));
            Assert.Contains(text, b.Text(".reviews"));
            // The comment box is read through its element text, which must be empty after saving.
            Assert.Equal("", b.Doc.QuerySelector("[name$=TxtCommentRate]").TextContent.Trim());
        }

        [Fact]
        public async Task A_visitor_who_rates_is_sent_to_login_and_nothing_is_stored()
        {
            string name = Db.Unique("RatedByVisitor");
            int id = Product(name);
            var b = await new Browser().Get(Details(id, name));
            // Without a guest cookie, the rating submit redirects to login and no review row is
            // made.
            await b.Submit("RatingProduct", argument: "5");
            await b.Submit("Btn_RatingStars", new Dictionary<string, string> { ["TxtCommentRate"] = "anonymous" });
            Assert.EndsWith("/Language/En/Customers/CustomerLogin", b.Url.AbsolutePath);
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""ProductReview"" WHERE ""ProductId"" = @p0", id));
        }

        // ---- blog and CMS pages ----

        [Fact]
        public async Task Blog_list_filters_by_the_category_chosen_on_a_post_and_loads_more()
        {
            // A role-1 author writes three published posts in a new blog category.
            int author = Db.CreateUser(Db.Unique("author"), "pass", 1);
            string catName = Db.Unique("BlogCat");
            int cat = BlogCategory(catName);
            var names = Enumerable.Range(1, 3).Select(i => Db.Unique("Post")).ToArray();
            // ToArray forces all three inserts before the first BlogUID is taken; a lazy Select
            // indexed at its head would insert only one.
            int first = names.Select(n => Blog(n, cat, author)).ToArray()[0];

            var b = await new Browser().Get("/Language/En/BlogsSection/BlogList");
            Assert.Equal("Blog", b.Text("h1"));
            // The list must show two posts at first, whatever posts exist.
            Assert.Equal(2, b.Doc.QuerySelectorAll(".blogs .blog").Length);
            await b.Get($"/Language/En/BlogDetails/{first}/x");
            // Choosing the category in the post's side list must go back to the blog list,
            // filtered to that category.
            await b.Submit(Link(b, ".blog-side li", catName));
            Assert.EndsWith("/Language/En/BlogsSection/BlogList", b.Url.AbsolutePath);
            var shown = b.Doc.QuerySelectorAll(".blogs .blog h3").Select(e => e.TextContent).ToArray();
            Assert.Equal(2, shown.Length);
            // Two of this category's three posts show before loading more.
            Assert.Subset(new HashSet<string>(names), new HashSet<string>(shown));
            await b.Submit("Btn_LoadMore");
            // After Btn_LoadMore, all three posts of the category must show, compared without
            // regard to order.
            Assert.Equal(names.OrderBy(x => x), b.Doc.QuerySelectorAll(".blogs .blog h3").Select(e => e.TextContent).OrderBy(x => x));
        }

        [Fact]
        public async Task Blog_post_shows_its_details_photos_videos_and_the_search_finds_another_post()
        {
            int author = Db.CreateUser(Db.Unique("author"), "pass", 1);
            int cat = BlogCategory(Db.Unique("BlogCat"));
            string name = Db.Unique("Story"), other = Db.Unique("Other Story"), photo = Db.Unique("Photo");
            int id = Blog(name, cat, author), otherId = Blog(other, cat, author);
            Db.Exec(@"INSERT INTO ""BlogPhoto"" (""BlogID"", ""CategoryID"", ""Name"", ""Image"", ""DisplayInOrder"") VALUES (@p0, @p1, @p2, 'p.jpg', 1)", id, cat, photo);
            // One video is visible and one hidden; only the visible one may render.
            Db.Exec(@"INSERT INTO ""BlogVideo"" (""BlogID"", ""CategoryID"", ""Title"", ""Embed"", ""IsVisible"", ""ShowInHome"", ""LangID"", ""update_date"")
                VALUES (@p0, @p1, 'Shown', 'https://www.youtube.com/watch?v=abc', true, false, 1, now()), (@p0, @p1, 'Hidden', 'https://www.youtube.com/watch?v=def', false, false, 1, now())", id, cat);

            var b = await new Browser().Get($"/Language/En/BlogDetails/{id}/{name.ToLower()}");
            Assert.Equal(name, b.Text(".blog-post h1"));
            // The header link shows the name segment of the address, here the lower-cased name.
            Assert.Equal(name.ToLower(), b.Text("[id$=LblHeaderLink]"));
            Assert.Contains(name + " details", b.Text(".details"));
            Assert.Contains(photo, b.Text(".photos"));
            Assert.Equal(new[] { "http://www.youtube.com/embed/abc" }, b.Doc.QuerySelectorAll(".videos iframe").Select(e => e.GetAttribute("src")));
            Assert.Contains(other, b.Text(".blog-side"));

            // Searching the other post's title must redirect to that post's page.
            await b.Submit("Btn_SearchBlog", new Dictionary<string, string> { ["Txt_SearchBlog"] = other });
            // The expected name segment is the lower-cased title with each run of other characters
            // turned into one hyphen, e.g. "Other Story" gives "other-story".
            Assert.Equal($"/Language/En/BlogDetails/{otherId}/{Regex.Replace(other.ToLower(), "[^a-z0-9]+", "-")}", b.Url.AbsolutePath);
            Assert.Equal(other, b.Text(".blog-post h1"));
        }

        [Fact]
        public async Task About_us_mission_and_vision_pages_show_their_cms_content()
        {
            // For each page, the title, the heading and a fragment of its stored text are checked.
            foreach (var (page, title, text) in new[] { ("AboutUs", "About Us", "online store for beauty"), ("OurMission", "Our Mission", "Our mission is"), ("OurVision", "Our Vision", "We want to be the first place") })
            {
                var b = await new Browser().Get("/Language/En/" + page);
                Assert.Equal(title, b.Doc.Title.Trim());
                Assert.Equal(title, b.Text("h1"));
                Assert.Contains(text, b.Text(".content"));
            }
        }

        // ---- developer test pages ----

        [Fact]
        public async Task Test_pages_open_switch_their_tabs_and_send_visitors_to_register_from_the_wishlist()
        {
            string fresh = Db.Unique("TestNew"), plain = Db.Unique("TestPlain");
            // Fresh is new and has the most order rows; plain is neither.
            int freshId = Product(fresh, isNew: true);
            Product(plain);
            SellMost(freshId);
            foreach (var page in new[] { "WebForm3", "WebForm4", "WebFormTestTabSLider" })
            {
                var b = await new Browser().Get("/Language/En/TestPage/" + page);
                Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
                Assert.Contains(fresh, b.Text(".best-sellers"));
                // Each page carries the same tab buttons as the home page and must filter the same
                // way.
                await b.Submit("Btn_BestSeller");
                Assert.Contains(fresh, b.Text(".tab-products"));
                await b.Submit("Btn_NewProduct");
                Assert.DoesNotContain(plain, b.Text(".tab-products"));
                Assert.True(b.Doc.QuerySelectorAll(".tab-products .product").Length > 0);
                // The wishlist control is submitted under the name b.Name gives, and a visitor
                // without a guest cookie must be sent to register.
                await b.Submit(b.Name("Btn_Wishlist"));
                Assert.EndsWith("/Language/En/Customers/CustomerRegister", b.Url.AbsolutePath);
            }
        }
    }
}
