/*
 * Drives the customer-facing shop pages end to end through a Browser that keeps cookies and the
 * last loaded page. Db helpers seed customers, products, cart lines, discounts and shipping fees
 * directly into the database and read back what the pages wrote. Each test builds its own rows
 * under unique names, then loads or submits pages and checks labels, redirects, stored rows and
 * the mails Mailbox captured. Order-wide discounts act on every cart, so tests whose totals depend
 * on them switch them all off first. Expected totals follow from the seeded prices, quantities,
 * offer tiers and fee tiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SolmeMex.Tests
{
    public class CustomerTests
    {
        /// <summary>
        /// Loads the login page before submitting it, because Submit posts the form of the page the
        /// browser holds. Passing an existing browser logs in on top of its cookies, as the guest
        /// test does after logging out. The result is the browser given, or a new one, left on
        /// whatever page the login leads to.
        /// </summary>
        static async Task<Browser> LogIn(string user, string password, Browser b = null)
        {
            b ??= new Browser();
            await b.Get("/Language/En/Customers/CustomerLogin");
            return await b.Submit("Btn_Login", new Dictionary<string, string> { ["TxtUserName"] = user, ["TxtPassword"] = password });
        }

        /// <summary>A new customer (role 3), logged in.</summary>
        static async Task<(Browser b, int id, string name)> Customer()
        {
            // Db.Unique gives each test its own username, so tests never share a customer. The
            // same name and password are then used to log in.
            string name = Db.Unique("cust");
            int id = Db.CreateUser(name, "pass-1", 3);
            return (await LogIn(name, "pass-1"), id, name);
        }

        /// <summary>
        /// Seeds a published product with the given price and stock, plus one ProductLanguage row
        /// naming it "Product " and its id. The tests find a product's cart row, receipt entry or
        /// mail entry by that text. The checkout test reads the stock back to see how much an order
        /// takes.
        /// </summary>
        static int Product(decimal price, int stock = 10)
        {
            int id = Db.Scalar<int>(@"INSERT INTO ""Product"" (""BrandID"", ""Price"", ""OldPrice"", ""DiscountPercentage"", ""StockQuantity"", ""MinStockQuantity"", ""DisplayOrder"", ""Published"", ""ShowOnHomePage"", ""CreatedOnUtc"", ""UpdatedOnUtc"")
                VALUES (0, @p0, 0, 0, @p1, 0, 0, true, false, now(), now()) RETURNING ""Id""", price, stock);
            Db.Exec(@"INSERT INTO ""ProductLanguage"" (""ProductID"", ""LanguageID"", ""ProductName"") VALUES (@p0, 2, @p1)", id, "Product " + id);
            return id;
        }

        /// <summary>
        /// Writes a ShoppingCartItem row straight to the table with an empty attribute list and
        /// returns its id. The default type 1 is used for cart lines; the wishlist test adds its
        /// lines with type 0 and finds them on the wishlist page.
        /// </summary>
        static int Line(int customerId, int productId, int quantity, int type = 1) => Db.Scalar<int>(@"INSERT INTO ""ShoppingCartItem"" (""CustomerId"", ""StoreId"", ""ShoppingCartTypeId"", ""ProductId"", ""Quantity"", ""AttributesJSON"", ""CreatedOnUtc"", ""UpdatedOnUtc"")
            VALUES (@p0, 1, @p1, @p2, @p3, '[]', now(), now()) RETURNING ""Id""", customerId, type, productId, quantity);

        /// <summary>An active discount of a new type with the given capability, applied to the products.</summary>
        static int Discount(string typeFlag, bool usePercentage, decimal value, string coupon, params int[] products)
        {
            // Each discount gets a fresh DiscountType with every capability column false, so only
            // the one flag set next decides how the discount is treated.
            int type = Db.Scalar<int>(@"INSERT INTO ""DiscountType"" (""DiscountTypeName"", ""Active"", ""IsAvailable_BuyN_GetNfree"", ""IsAvailableCouponCode"", ""IsAvailable_MaximumDiscountedAmount"", ""IsAvailable_MaximumDiscountedQuantity"",
                ""IsAvailable_OrderMinimumAmount"", ""IsAvailable_MinimumDiscountedQuantity"", ""AppliedToOrderSubTotal"", ""IsUsePercentage"", ""AppliedToShipping"", ""AddDate"", ""ModifiedDate"")
                VALUES (@p0, true, false, false, false, false, false, false, false, false, false, now(), now()) RETURNING ""DiscountTypeUID""", Db.Unique("type"));
            // The flag is a column name placed into the SQL text, so typeFlag must be one of the
            // DiscountType columns named in the insert above, such as AppliedToOrderSubTotal or
            // IsAvailableCouponCode.
            Db.Exec($@"UPDATE ""DiscountType"" SET ""{typeFlag}"" = true WHERE ""DiscountTypeUID"" = @p0", type);
            // The validity window runs from a day ago to a day ahead, so the discount is current
            // when the page loads. usePercentage picks the column that carries value: (true, 10)
            // stores 10 percent and amount 0, while (false, 80) stores amount 80 and percentage 0.
            // A non-null coupon also sets RequiresCouponCode.
            int id = Db.Scalar<int>(@"INSERT INTO ""Discount"" (""DiscountTypeID"", ""UsePercentage"", ""DiscountPercentage"", ""DiscountAmount"", ""MaximumDiscountAmount"", ""OrderMinimumAmount"", ""StartDate"", ""EndDate"",
                ""RequiresCouponCode"", ""CouponCode"", ""DiscountLimitationId"", ""LimitationTimes"", ""IsFirstOrder"", ""NotApplayToProductHaveOldPrice"", ""Active"")
                VALUES (@p0, @p1, @p2, @p3, 0, 0, now() - interval '1 day', now() + interval '1 day', @p4, @p5, 0, 0, false, false, true) RETURNING ""DiscountUID""",
                type, usePercentage, usePercentage ? value : 0m, usePercentage ? 0m : value, coupon != null, coupon);
            // With no products given, as for the order-wide discounts, no product rows are linked.
            foreach (int p in products)
                Db.Exec(@"INSERT INTO ""Discount_AppliedToProducts"" (""Discount_Id"", ""Product_Id"", ""AddBy"", ""AddDate"") VALUES (@p0, @p1, 1, now())", id, p);
            return id;
        }

        /// <summary>
        /// Adds a buy-N-get-N-free discount on one product with a single tier. With BuyNGetN(p, 2,
        /// 1), a line of p needs 2 bought plus 1 free, so 3 units, before one unit goes free.
        /// </summary>
        static void BuyNGetN(int product, int buy, int free)
        {
            int id = Discount("IsAvailable_BuyN_GetNfree", false, 0, null, product);
            Db.Exec(@"INSERT INTO ""Discount_ByNgetN_List"" (""DiscountID"", ""BuyN"", ""GetNfree"", ""AddBy"", ""AddDate"") VALUES (@p0, @p1, @p2, 1, now())", id, buy, free);
        }

        /// <summary>A state of country 32 with shipping fee tiers: from so many items on, so much an item.</summary>
        static int ShippingState(params (int items, decimal fee)[] tiers)
        {
            // A new state under country 32 keeps this test's fee tiers apart from those of other
            // states.
            int state = Db.Scalar<int>(@"INSERT INTO ""StateProvince"" (""CountryId"", ""Name"") VALUES (32, @p0) RETURNING ""Id""", Db.Unique("State "));
            // Each tuple becomes one ShippingFee row for the new state, giving a per-item fee that
            // applies from that item count on.
            foreach (var t in tiers)
                Db.Exec(@"INSERT INTO ""ShippingFee"" (""CountryID"", ""StateProvinceID"", ""ShippingItemsCount"", ""ShippingFees"") VALUES (32, @p0, @p1, @p2)", state, t.items, t.fee);
            return state;
        }

        /// <summary>Order-wide discounts apply to every cart: none of an earlier test stays active.</summary>
        static void NoOrderDiscounts() => Db.Exec(@"UPDATE ""Discount"" SET ""Active"" = false WHERE ""DiscountTypeID"" IN (SELECT ""DiscountTypeUID"" FROM ""DiscountType"" WHERE ""AppliedToOrderSubTotal"")");

        [Fact]
        public async Task The_cart_shows_its_lines_and_discounts_one_free_unit_of_a_line_that_reaches_its_buy_n_get_n_tier()
        {
            // Runs first because an order-wide discount left active by another test would shift
            // every total below.
            NoOrderDiscounts();
            var (b, id, _) = await Customer();
            int offer = Product(100), plain = Product(50), short_ = Product(30);
            BuyNGetN(offer, 2, 1);
            BuyNGetN(short_, 2, 1);
            Line(id, offer, 3);
            Line(id, plain, 2);
            Line(id, short_, 2);
            await b.Get("/Language/En/Customers/Cart");
            Assert.Contains("Product " + plain, b.Html);
            // the free unit needs the tier's 2 bought + 1 free in the line: only the first line has it
            Assert.Equal(new[] { "1 free", "", "" }, b.Doc.QuerySelectorAll("td.offer").Select(td => td.TextContent).ToArray());
            // Subtotal is 3×100 + 2×50 + 2×30 = 460. The discount is the one free offer unit of
            // 100, which leaves a total of 360.
            Assert.Equal("460.00", b.Text("[id$=LblSubTotal]"));
            Assert.Equal("100.00", b.Text("[id$=LblDiscount]"));
            Assert.Equal("360.00", b.Text("[id$=LblTotal]"));
        }

        [Fact]
        public async Task An_order_discount_adds_to_the_free_unit_but_an_order_discount_that_needs_a_coupon_does_not()
        {
            NoOrderDiscounts();
            var (b, id, _) = await Customer();
            int offer = Product(100), plain = Product(50);
            BuyNGetN(offer, 2, 1);
            Line(id, offer, 3);
            Line(id, plain, 2);
            // Neither order discount is tied to a product, so each acts on every cart while
            // active. The finally switches them off again even when an assertion fails.
            Discount("AppliedToOrderSubTotal", true, 10, null);
            Discount("AppliedToOrderSubTotal", false, 80, Db.Unique("code"));
            try
            {
                await b.Get("/Language/En/Customers/Cart");
                // The cart is 3×100 + 2×50 = 400. The discount of 130 is the free offer unit (100)
                // plus 30, which is 10% of 300, the subtotal less that unit. The 80 discount needs
                // a coupon that is never entered, so it adds nothing and the total is 270.
                Assert.Equal("400.00", b.Text("[id$=LblSubTotal]"));
                Assert.Equal("130.00", b.Text("[id$=LblDiscount]"));
                Assert.Equal("270.00", b.Text("[id$=LblTotal]"));
            }
            finally { NoOrderDiscounts(); }
        }

        [Fact]
        public async Task Updating_a_quantity_and_removing_a_line_change_the_cart()
        {
            NoOrderDiscounts();
            var (b, id, _) = await Customer();
            // Two single-unit lines, 1×100 and 1×50. The field prefixes ctl00 and ctl01 address
            // the first and second cart rows, so the quantity 4 lands on the first line.
            int first = Line(id, Product(100), 1), second = Line(id, Product(50), 1);
            await b.Get("/Language/En/Customers/Cart");
            await b.Submit("BtnUpdateCart", new Dictionary<string, string> { ["ctl00$Txt_Qty"] = "4" });
            Assert.Equal(4, Db.Scalar<int>(@"SELECT ""Quantity"" FROM ""ShoppingCartItem"" WHERE ""Id"" = @p0", first));
            // A negative quantity is refused: the stored quantity stays 4 and the total is 4×100 +
            // 50 = 450.
            await b.Submit("BtnUpdateCart", new Dictionary<string, string> { ["ctl00$Txt_Qty"] = "-2" });
            Assert.Equal(4, Db.Scalar<int>(@"SELECT ""Quantity"" FROM ""ShoppingCartItem"" WHERE ""Id"" = @p0", first));
            Assert.Equal("450", b.Text("[id$=LblTotal]"));
            // Btn_Remove under ctl01 deletes the second line, the 50 product, which leaves 4×100 =
            // 400.
            await b.Submit("ctl01$Btn_Remove");
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""ShoppingCartItem"" WHERE ""Id"" = @p0", second));
            Assert.Equal("400", b.Text("[id$=LblTotal]"));
        }

        [Fact]
        public async Task The_wishlist_lists_the_saved_products_and_removes_one()
        {
            // Wishlist lines carry no totals, so order discounts need not be cleared here.
            // Removing the row under ctl01 deletes the second product, and the page that comes
            // back lists only the first.
            var (b, id, _) = await Customer();
            int kept = Product(20), removed = Product(30);
            Line(id, kept, 1, 0);
            Line(id, removed, 1, 0);
            await b.Get("/Language/En/Customers/Wishlist");
            Assert.Contains("Product " + removed, b.Html);
            await b.Submit("ctl01$Btn_Remove");
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""ShoppingCartItem"" WHERE ""CustomerId"" = @p0 AND ""ProductId"" = @p1", id, removed));
            Assert.Contains("Product " + kept, b.Html);
            Assert.DoesNotContain("Product " + removed, b.Html);
        }

        [Fact]
        public async Task Customer_pages_send_a_visitor_to_login_and_an_empty_checkout_or_unknown_receipt_to_my_account()
        {
            // A fresh browser has no login cookie. The cart, wishlist and account pages send it to
            // login, while checkout sends it to registration.
            var visitor = new Browser();
            foreach (var page in new[] { "Cart", "Wishlist", "MyAccount" })
                Assert.EndsWith("/Customers/CustomerLogin", (await visitor.Get("/Language/En/Customers/" + page)).Url.AbsolutePath);
            Assert.EndsWith("/Customers/CustomerRegister", (await visitor.Get("/Language/En/Customers/Checkout")).Url.AbsolutePath);
            // A logged-in customer with an empty cart is sent from checkout to the account page,
            // and so is a receipt request for order id 0.
            var (b, _, _) = await Customer();
            Assert.EndsWith("/Customers/MyAccount", (await b.Get("/Language/En/Customers/Checkout")).Url.AbsolutePath);
            Assert.EndsWith("/Customers/MyAccount", (await b.Get("/Language/En/Customers/OrderDetails.aspx?OrderCustID=0")).Url.AbsolutePath);
        }

        /// <summary>
        /// The billing fields posted with Btn_Save by the order tests. The email is a parameter so
        /// each test can pass its own.
        /// </summary>
        static Dictionary<string, string> Billing(string email) => new Dictionary<string, string>
        {
            ["fnametxt"] = "Mona", ["lnametxt"] = "Adel", ["addresstxt"] = "5 Nile Street", ["citytxt"] = "Cairo", ["emailtxt"] = email, ["mobiletxt"] = "0100000000"
        };

        [Fact]
        public async Task Placing_an_order_saves_address_and_order_takes_the_stock_empties_the_cart_mails_twice_and_shows_the_receipt()
        {
            NoOrderDiscounts();
            var (b, id, name) = await Customer();
            int offer = Product(100, 10), plain = Product(50, 5);
            BuyNGetN(offer, 2, 1);
            Line(id, offer, 3);
            Line(id, plain, 1);
            // Fee tiers by item count: from 1 item 20 each, from 3 items 15 each, from 5 items 1
            // each.
            int state = ShippingState((1, 20), (3, 15), (5, 1));

            await b.Get("/Language/En/Customers/Checkout");
            // Subtotal is 3×100 + 1×50 = 350, and the free offer unit makes a discount of 100.
            Assert.Equal("350.00", b.Text("[id$=SubTotalLbl]"));
            Assert.Equal("100.00", b.Text("[id$=DiscountLbl]"));
            Assert.Contains("Product " + plain, b.Html);
            // Picking the state posts the form back, which fills in shipping. The 4 items reach
            // the 3-item tier, so 4×15 = 60 and 350 − 100 + 60 = 310.
            await b.Submit("DdlState", new Dictionary<string, string> { ["DdlState"] = state.ToString() });
            Assert.Equal("60", b.Text("[id$=shiplbl]"));
            Assert.Equal("310.00", b.Text("[id$=Totallbl]"));

            await b.Submit("Btn_Save", Billing(name + "@mail.test"));
            // The failure message includes the URL and the page, so a refused order shows why.
            Assert.True(b.Url.AbsolutePath.EndsWith("/Customers/PaymentMessage"), b.Url + b.Html);
            Assert.Equal("Congratulation, your payment has been successfully processed!", b.Text(".payment-message"));
            // Reads the order and its billing address as one '|'-joined string. order[0] is the id
            // shown on the receipt, order[1] the number used in mail subjects and account links,
            // and the rest are checked together.
            var order = Db.Scalar<string>(@"SELECT concat_ws('|', ""OrderUID"", ""OrderGuidInt"", ""OrderTotal"", ""OrderDiscount"", ""OrderShippingExclTax"", ""PaymentStatusId"", a.""StateProvinceId"", a.""FirstName"")
                FROM ""Order"" o JOIN ""Address"" a ON a.""Id"" = o.""BillingAddressId"" WHERE o.""CustomerId"" = @p0", id).Split('|');
            // The stored OrderTotal is 250, the subtotal less the discount; the 60 shipping is
            // kept in its own column. The customer mail shows 310, which includes shipping.
            Assert.Equal(new[] { "250.0000", "100.0000", "60.0000", "1", state.ToString(), "Mona" }, order[2..]);
            Assert.Equal(2, Db.Scalar<int>(@"SELECT count(*) FROM ""OrderItem"" WHERE ""OrderId"" = @p0", int.Parse(order[0])));
            // Stock drops by the units taken, the free one included: 10 − 3 = 7 and 5 − 1 = 4.
            // Rows are ordered by Id, so the offer's stock comes first.
            Assert.Equal("7|4", Db.Scalar<string>(@"SELECT string_agg(""StockQuantity""::text, '|' ORDER BY ""Id"") FROM ""Product"" WHERE ""Id"" IN (@p0, @p1)", offer, plain));
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""ShoppingCartItem"" WHERE ""CustomerId"" = @p0", id));
            // Two mails go out: one to the shop address with the "New order" subject, and one to
            // the customer's solmemex.test address rather than the mail.test address typed into
            // the billing form.
            Assert.Contains("To: shop@solmemex.test", Assert.Single(Mailbox.Find("Subject: Sample Shop -  New order #" + order[1] + " placed")));
            string mail = Assert.Single(Mailbox.Find("Subject: Sample Shop - order #" + order[1] + " placed"));
            Assert.Contains("To: " + name + "@solmemex.test", mail);
            Assert.Contains("<b>Product " + offer + "</b>", mail);
            Assert.Contains("Total</td><td>310.00 EGP", mail);

            // Follows the order link on the payment message page to the receipt.
            await b.Get(b.Doc.QuerySelector("a.order-link").GetAttribute("href"));
            Assert.Equal(order[0], b.Text("[id$=orderidlbl]"));
            Assert.Contains("Thank you, your order has been placed.", b.Html);
            // The receipt shows the stored 250 with four decimals, not the 310 in the mail.
            Assert.Equal("250.0000EGP", b.Text("[id$=totallbl]"));
            Assert.Equal("Mona Adel", b.Text("[id$=namelbl]"));
            Assert.Contains("Product " + offer, b.Html);
            await b.Get("/Language/En/Customers/MyAccount");
            // The account page links the order by its OrderGuidInt.
            Assert.NotNull(b.Doc.QuerySelector($"a[href='OrderDetails.aspx?OrderCustID={order[1]}']"));
        }

        [Fact]
        public async Task Checkout_takes_the_shipping_fee_of_the_saved_address_country_then_of_the_picked_country()
        {
            NoOrderDiscounts();
            var (b, id, _) = await Customer();
            // The cart is 2×50 = 100 with 2 items.
            Line(id, Product(50), 2);
            int saved = Db.Scalar<int>(@"INSERT INTO ""Country"" (""Name"") VALUES (@p0) RETURNING ""Id""", Db.Unique("Land ")),
                picked = Db.Scalar<int>(@"INSERT INTO ""Country"" (""Name"") VALUES (@p0) RETURNING ""Id""", Db.Unique("Land "));
            // These fee rows have a country but no state. The saved country charges 8 an item from
            // 1 item on. The picked country charges 5 an item from 1 item and 4 an item from 2
            // items.
            Db.Exec(@"INSERT INTO ""ShippingFee"" (""CountryID"", ""ShippingItemsCount"", ""ShippingFees"") VALUES (@p0, 1, 8), (@p1, 1, 5), (@p1, 2, 4)", saved, picked);
            int address = Db.Scalar<int>(@"INSERT INTO ""Address"" (""FirstName"", ""CountryId"", ""City"", ""CreatedOnUtc"") VALUES ('Saved', @p0, 'Town', now()) RETURNING ""Id""", saved);
            // The address is linked as the customer's primary one, and checkout shows its first
            // name in the billing form.
            Db.Exec(@"INSERT INTO ""CustomerAddress"" (""Customer_Id"", ""Address_Id"", ""IsPrimary"", ""AddDate"") VALUES (@p0, @p1, true, now())", id, address);

            await b.Get("/Language/En/Customers/Checkout");
            Assert.Equal("Saved", b.Doc.QuerySelector("[name$=fnametxt]").GetAttribute("value"));
            // The saved country gives 2×8 = 16 shipping, for a total of 116.
            Assert.Equal("16", b.Text("[id$=shiplbl]"));
            Assert.Equal("116", b.Text("[id$=Totallbl]"));
            await b.Submit("DdlCountry", new Dictionary<string, string> { ["DdlCountry"] = picked.ToString() });
            // After the country changes, 2 items reach the picked country's 2-item tier: 2×4 = 8,
            // for a total of 108.
            Assert.Equal("8", b.Text("[id$=shiplbl]"));
            Assert.Equal("108", b.Text("[id$=Totallbl]"));
        }

        [Fact]
        public async Task A_coupon_discounts_its_products_on_a_mixed_cart_and_the_order_and_its_mail_keep_that_total_but_a_wrong_code_is_refused()
        {
            NoOrderDiscounts();
            var (b, id, name) = await Customer();
            int listed = Product(100), other = Product(50);
            Line(id, listed, 2);
            Line(id, other, 2);
            string code = Db.Unique("SAVE");
            // The 10% coupon discount covers only the listed product.
            Discount("IsAvailableCouponCode", true, 10, code, listed);
            // A single tier of 5 an item from 1 item on, so the 4 items ship for 20.
            int state = ShippingState((1, 5));

            await b.Get("/Language/En/Customers/Checkout");
            await b.Submit("DdlState", new Dictionary<string, string> { ["DdlState"] = state.ToString() });
            // An unknown code shows the wrong-coupon panel. The right code then shows the success
            // panel and the wrong-coupon panel is gone.
            await b.Submit("Btn_ApplyCoupon", new Dictionary<string, string> { ["TxtCoupon"] = "nothing" });
            Assert.NotNull(b.Doc.QuerySelector("[id$=Pnl_CouponCodeWrong]"));
            await b.Submit("Btn_ApplyCoupon", new Dictionary<string, string> { ["TxtCoupon"] = code });
            Assert.NotNull(b.Doc.QuerySelector("[id$=Pnl_CouponCodeSucess]"));
            Assert.Null(b.Doc.QuerySelector("[id$=Pnl_CouponCodeWrong]"));
            // Subtotal is 2×100 + 2×50 = 300. The discount label shows the percentage, 10, not an
            // amount.
            Assert.Equal("300.0000", b.Text("[id$=SubTotalLbl]"));
            Assert.Equal("10", b.Text("[id$=DiscountLbl]"));
            // the listed line loses 10% (180); the other line counts its unit price once (50)
            Assert.Equal("230", b.Text("[id$=Totallbl]"));
            // Shipping of 20 is shown on its own and is not part of the 230 total.
            Assert.Equal("20", b.Text("[id$=shiplbl]"));

            await b.Submit("Btn_Save", Billing(name + "@mail.test"));
            // The stored order keeps the 230 shown at checkout.
            Assert.Equal(230m, Db.Scalar<decimal>(@"SELECT ""OrderTotal"" FROM ""Order"" WHERE ""CustomerId"" = @p0", id));
            // the mail's rows add up: sub total less discount plus shipping
            string mail = Assert.Single(Mailbox.Find("To: " + name + "@solmemex.test"), m => m.Contains(" placed"));
            // The mail's discount row, 70, is the subtotal less that stored total: 300 − 230.
            Assert.Contains("Sub total</td><td>300.00 EGP</td></tr><tr><td colspan='4'>Discount</td><td>70.00 EGP</td></tr><tr><td colspan='4'>Shipping fees</td><td>20.00 EGP</td></tr><tr><td colspan='4'>Total</td><td>250.00 EGP", mail);
        }

        [Fact]
        public async Task Placing_an_order_needs_the_billing_fields()
        {
            var (b, id, _) = await Customer();
            Line(id, Product(10), 1);
            await b.Get("/Language/En/Customers/Checkout");
            // Only an invalid email is posted and every other billing field is left empty. The
            // browser stays on checkout and no order row is written.
            await b.Submit("Btn_Save", new Dictionary<string, string> { ["emailtxt"] = "not-a-mail" });
            Assert.EndsWith("/Customers/Checkout", b.Url.AbsolutePath);
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""Order"" WHERE ""CustomerId"" = @p0", id));
        }

        [Fact]
        public async Task A_registered_customer_logs_in_with_the_username_as_typed_and_a_taken_username_is_not_saved_again()
        {
            string name = Db.Unique("NewCust");
            var b = await new Browser().Get("/Language/En/Customers/CustomerRegister");
            // The same form is posted twice, the second time from a fresh browser.
            var form = new Dictionary<string, string> { ["TxtFirstName"] = "Nour", ["TxtLastName"] = "Hany", ["TxtEmail"] = name + "@mail.test", ["TxtUname"] = name, ["TxtPass"] = "secret-1" };
            await b.Submit("Btn_Save", form);
            Assert.EndsWith("/Customers/CustomerLogin", b.Url.AbsolutePath);
            // The first post goes on to login and stores the customer with role 3 and IsGuest
            // false, which concat prints as f.
            Assert.Equal("3|f", Db.Scalar<string>(@"SELECT concat(m.""CustomerRole_Id"", '|', c.""IsGuest"") FROM ""Customer"" c JOIN ""Customer_CustomerRole_Mapping"" m ON m.""Customer_Id"" = c.""Id"" WHERE c.""Username"" = @p0", name));

            // Logging in with the username as registered lands on a page showing the first and
            // last name.
            Assert.Equal("Nour Hany", (await LogIn(name, "secret-1")).Text("[id$=LblProfileName]"));

            b = await new Browser().Get("/Language/En/Customers/CustomerRegister");
            await b.Submit("Btn_Save", form);
            // The repeat registration stays on the register page with an alert, and the username
            // still has only one Customer row.
            Assert.EndsWith("/Customers/CustomerRegister", b.Url.AbsolutePath);
            Assert.Contains("alert('Username used please try another username')", b.Html);
            Assert.Equal(1, Db.Scalar<int>(@"SELECT count(*) FROM ""Customer"" WHERE ""Username"" = @p0", name));
        }

        [Fact]
        public async Task Login_refuses_a_wrong_password_an_inactive_account_a_back_office_user_and_says_nothing_for_an_unknown_one()
        {
            string name = Db.Unique("cust"), off = Db.Unique("off"), staff = Db.Unique("staff");
            // Three accounts: an active customer, one set inactive right after it is created, and
            // one created with role 1 instead of 3.
            Db.CreateUser(name, "pass-1", 3);
            Db.Exec(@"UPDATE ""Customer"" SET ""Active"" = false WHERE ""Id"" = @p0", Db.CreateUser(off, "pass-1", 3));
            Db.CreateUser(staff, "pass-1", 1);
            Assert.Contains("alert('you are not Authorized, please check username and password')", (await LogIn(name, "wrong")).Html);
            Assert.Contains("alert('your account not active')", (await LogIn(off, "pass-1")).Html);
            var refused = await LogIn(staff, "pass-1");
            // The role-1 account is refused and gets no session, so the account page still sends
            // its browser to login.
            Assert.Contains("alert('you are not Authorized')", refused.Html);
            Assert.EndsWith("/Customers/CustomerLogin", (await refused.Get("/Language/En/Customers/MyAccount")).Url.AbsolutePath);
            // An unknown username stays on the login page with no alert at all.
            var b = await LogIn(Db.Unique("nobody"), "pass-1");
            Assert.EndsWith("/Customers/CustomerLogin", b.Url.AbsolutePath);
            Assert.DoesNotContain("alert('", b.Html);
        }

        [Fact]
        public async Task A_guest_gets_an_account_a_cookie_and_a_cart_with_its_offer_and_logging_out_ends_it()
        {
            NoOrderDiscounts();
            var b = await new Browser().Get("/Language/En/Customers/CustomerLogin");
            await b.Submit("Btn_Guest");
            // The guest button lands on the shop, and StorefrontTests.GuestId reads the guest's
            // customer id from that browser.
            Assert.EndsWith("/ShopProducts/Shop", b.Url.AbsolutePath);
            int guest = StorefrontTests.GuestId(b);
            var stillLogin = b.Cookies.GetCookies(new Uri(Browser.Root))["LoginFront_EEC_StillLogin"];
            // The persistent login cookie must be HttpOnly and must not contain the stored
            // password value.
            Assert.True(stillLogin.HttpOnly);
            Assert.DoesNotContain(Db.Scalar<string>(@"SELECT ""Password"" FROM ""Customer"" WHERE ""Id"" = @p0", guest), stillLogin.Value);
            // The guest's username ends in @guest.example, and IsGuest is true, which concat
            // prints as t.
            Assert.EndsWith("@guest.example|t", Db.Scalar<string>(@"SELECT concat(""Username"", '|', ""IsGuest"") FROM ""Customer"" WHERE ""Id"" = @p0", guest));
            int offer = Product(100);
            BuyNGetN(offer, 2, 1);
            Line(guest, offer, 3);
            Line(guest, Product(50), 1);
            await b.Get("/Language/En/Customers/Cart");
            // The guest cart is 3×100 + 1×50 = 350, less the free offer unit of 100, giving 250.
            Assert.Equal("250.00", b.Text("[id$=LblTotal]"));
            // the returning guest goes on as itself
            await (await b.Get("/Language/En/Customers/CustomerLogin")).Submit("Btn_Guest");
            Assert.EndsWith("/ShopProducts/Shop", b.Url.AbsolutePath);
            Assert.Equal(guest, StorefrontTests.GuestId(b));
            // a username and password of its own make it a customer who logs in
            string name = Db.Unique("guest");
            // The new username and password go to BtnChangePass together in a single post from the
            // account page.
            await (await b.Get("/Language/En/Customers/MyAccount")).Submit("BtnChangePass", new Dictionary<string, string> { ["TxtUname"] = name, ["TxtPass"] = "pass-9" });

            // Logout lands on the language home page and ends the session: the cart then redirects
            // to login, and the new credentials log in on the same browser.
            Assert.Equal("/Language/En/", (await b.Get("/Language/En/Customers/Logout")).Url.AbsolutePath);
            Assert.EndsWith("/Customers/CustomerLogin", (await b.Get("/Language/En/Customers/Cart")).Url.AbsolutePath);
            Assert.EndsWith("/Customers/MyAccount", (await LogIn(name, "pass-9", b)).Url.AbsolutePath);
        }

        [Fact]
        public async Task My_account_saves_the_profile_but_refuses_a_username_another_customer_has()
        {
            var (b, id, _) = await Customer();
            string taken = Db.Unique("taken");
            // A second customer already holds the username that the save below must refuse.
            Db.CreateUser(taken, "pass-1", 3);
            await b.Get("/Language/En/Customers/MyAccount");
            await b.Submit("Btn_Save", new Dictionary<string, string> { ["TxtFirstName"] = "Changed" });
            Assert.Equal("Changed", Db.Scalar<string>(@"SELECT ""FirstName"" FROM ""Customer"" WHERE ""Id"" = @p0", id));
            // The save with the taken username shows the message and leaves the first name at
            // Changed, so the whole save is refused, not just the username.
            await b.Submit("Btn_Save", new Dictionary<string, string> { ["TxtFirstName"] = "Again", ["TxtUname"] = taken });
            Assert.Contains("MessageShow('Username used please try another username')", b.Html);
            Assert.Equal("Changed", Db.Scalar<string>(@"SELECT ""FirstName"" FROM ""Customer"" WHERE ""Id"" = @p0", id));
        }

        [Fact]
        public async Task After_a_password_change_and_logout_the_customer_logs_in_with_the_new_password_only()
        {
            var (b, _, name) = await Customer();
            await b.Get("/Language/En/Customers/MyAccount");
            // Only TxtPass is posted. After logout the account page redirects, the old password is
            // refused and the new one reaches the account page.
            await b.Submit("BtnChangePass", new Dictionary<string, string> { ["TxtPass"] = "pass-2" });
            await b.Get("/Language/En/Customers/Logout");
            Assert.EndsWith("/Customers/CustomerLogin", (await b.Get("/Language/En/Customers/MyAccount")).Url.AbsolutePath);
            Assert.Contains("you are not Authorized", (await LogIn(name, "pass-1")).Html);
            Assert.EndsWith("/Customers/MyAccount", (await LogIn(name, "pass-2")).Url.AbsolutePath);
        }

        [Fact]
        public async Task Contact_us_refuses_a_wrong_code_then_sends_both_mails_for_the_drawn_code_and_refuses_none()
        {
            // Db.Unique gives a name that only this test's mails contain. The captcha image is
            // fetched before the contact page, so a code is drawn before the first post.
            string name = Db.Unique("Visitor ");
            var form = new Dictionary<string, string> { ["txtname"] = name, ["txtMobile"] = "0123", ["txtmail"] = "visitor@mail.test", ["txtRequirement"] = "Hello", ["txtVerificationCode"] = "zzzz" };
            form["txtCompanyName"] = "Nile Traders";
            var b = new Browser();
            await b.Get("/Language/En/Captcha.aspx");
            await b.Get("/Language/En/ContactUs");
            Assert.Contains("Tahrir Street", b.Html);
            // The first post carries a code that does not match, so the captcha message shows.
            await b.Submit("Btn_Send", form);
            Assert.Equal("Please enter correct captcha !", b.Text("[id$=lblCaptchaMessage]"));

            // the page asks for a new image, as a browser does, and the visitor types its code
            var page = (b.Url, b.Html, b.Doc);
            form["txtVerificationCode"] = CaptchaReader.Read((await b.Get("/Language/En/Captcha.aspx")).Bytes);
            (b.Url, b.Html, b.Doc) = page;
            await b.Submit("Btn_Send", form);
            // On success the message is empty and the name field is cleared. One mail goes to the
            // contact address with the company and email, and a confirmation goes to the visitor.
            Assert.Equal("", b.Text("[id$=lblCaptchaMessage]"));
            Assert.Equal("", b.Doc.QuerySelector("[name$='ContentPlaceHolder1$txtname']").GetAttribute("value") ?? "");
            var mail = Assert.Single(Mailbox.Find(name), m => m.Contains("Subject: Sample Store - Contact Us"));
            Assert.Contains("To: contact@solmemex.test", mail);
            Assert.Contains("Nile Traders", mail);
            Assert.Contains("visitor@mail.test", mail);
            Assert.Contains(Mailbox.Find("Subject: Sample Store - Contact Confirmation"), m => m.Contains("To: visitor@mail.test") && m.Contains(name));

            // A fresh browser that never loads the captcha image posts the same form. No captcha
            // message shows, the name stays in the field, and no mail carries it.
            name = Db.Unique("Visitor ");
            form["txtname"] = name;
            b = await new Browser().Get("/Language/En/ContactUs");
            await b.Submit("Btn_Send", form);
            Assert.Equal("", b.Text("[id$=lblCaptchaMessage]"));
            Assert.Equal(name, b.Doc.QuerySelector("[name$='ContentPlaceHolder1$txtname']").GetAttribute("value"));
            Assert.Empty(Mailbox.Find(name));
        }

        [Fact]
        public async Task The_contact_mail_template_carries_the_footer_form_fields()
        {
            string name = Db.Unique("Footer ");
            var b = await new Browser().Get("/Language/En/ContactUs");
            // The footer form's fields and button sit under the ContactUsFooter$ prefix on the
            // contact page.
            await b.Submit("ContactUsFooter$Btn_Send", new Dictionary<string, string> { ["ContactUsFooter$txtname"] = name, ["ContactUsFooter$txtMobile"] = "0155", ["ContactUsFooter$txtmail"] = "f@mail.test", ["ContactUsFooter$txtRequirement"] = "Need <help>" });
            string mail = Assert.Single(Mailbox.Find(name));
            Assert.Contains("To: contact@solmemex.test", mail);
            Assert.Contains("0155", mail);
            // The requirement text is HTML-encoded in the mail, so < and > arrive as &lt; and
            // &gt;.
            Assert.Contains("Need &lt;help&gt;", mail);
        }
    }
}
