/*
 * Drives the admin back office for discounts, shipping fees, states, orders, customers, ratings
 * and product visits through a logged-in Browser from AdminShellTests.LogIn. Each test then checks
 * both the re-rendered page and the database rows. The static helpers at the top insert fixture
 * rows with raw SQL through Db and return their ids, so each test arranges its own data. Names
 * come from Db.Unique, so tests can share one database without matching each other's rows.
 * Browser.Submit names the control that posts back and passes the form values built with V.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace SolmeMex.Tests
{
    public class SalesTests
    {
        /// <summary>
        /// The path prefix of the admin module pages that every test opens.
        /// </summary>
        const string M = "/Admins/Modules/";

        static Dictionary<string, string> V(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            // Turns alternating key and value arguments into a dictionary: V("a", "1", "b", null)
            // gives a→"1" and b→null. A repeated key keeps its last value.
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>Posts back the link with the given text in the table row that holds <paramref name="rowText"/>.</summary>
        static Task<Browser> RowCommand(Browser b, string rowText, string link)
        {
            // Last picks the innermost match, because a row of an enclosing table also contains
            // the text and comes earlier in document order.
            var row = b.Doc.QuerySelectorAll("tr").Last(tr => tr.TextContent.Contains(rowText));
            string href = row.QuerySelectorAll("a").First(a => a.TextContent.Trim() == link).GetAttribute("href");
            // The link's href holds a __doPostBack call, and its first argument is the control id
            // that must be posted back to run the command.
            return b.Submit(Regex.Match(href, @"__doPostBack\('([^']+)'").Groups[1].Value);
        }

        /// <summary>
        /// This is a substring match, so a row reading "X v2" also counts as a row for "X".
        /// </summary>
        static bool HasRow(Browser b, string text) => b.Doc.QuerySelectorAll("tr").Any(tr => tr.TextContent.Contains(text));

        static int Product(string name, int visits = 0) => Db.Scalar<int>(@"WITH p AS (INSERT INTO ""Product"" (""BrandID"", ""Price"", ""OldPrice"", ""DiscountPercentage"", ""MinStockQuantity"",
            ""DisplayOrder"", ""Published"", ""ShowOnHomePage"", ""CreatedOnUtc"", ""UpdatedOnUtc"", ""VisitorCounter"") VALUES (0, 25, 0, 0, 0, 0, true, false, now(), now(), @p1) RETURNING ""Id"")
            INSERT INTO ""ProductLanguage"" (""ProductID"", ""LanguageID"", ""ProductName"") SELECT ""Id"", 2, @p0 FROM p RETURNING ""ProductID""", name, visits);

        static int DiscountType(string name, bool percentage = false, bool coupon = false, bool minimum = false, bool buyNGetN = false, bool subTotal = true) =>
            Db.Scalar<int>(@"INSERT INTO ""DiscountType"" (""DiscountTypeName"", ""DiscountTypeBrief"", ""Active"", ""IsAvailable_BuyN_GetNfree"", ""IsAvailableCouponCode"",
            ""IsAvailable_MaximumDiscountedAmount"", ""IsAvailable_MaximumDiscountedQuantity"", ""IsAvailable_OrderMinimumAmount"", ""IsAvailable_MinimumDiscountedQuantity"",
            ""AppliedToOrderSubTotal"", ""IsUsePercentage"", ""AppliedToShipping"", ""AddDate"", ""ModifiedDate"") VALUES (@p0, '', true, @p4, @p2, false, false, @p3, false, @p5, @p1, false, now(), now())
            RETURNING ""DiscountTypeUID""", name, percentage, coupon, minimum, buyNGetN, subTotal);

        /// <summary>
        /// Creates a fixed amount of 10 off, active from now for 30 days, with no coupon,
        /// limitation 122 and count 0. The language row is filled positionally, so its values
        /// follow the table's column order. Callers use the returned id as the discount's
        /// DiscountUID.
        /// </summary>
        static int Discount(int typeId, string name) => Db.Scalar<int>(@"WITH d AS (INSERT INTO ""Discount"" (""DiscountTypeID"", ""UsePercentage"", ""DiscountPercentage"", ""DiscountAmount"",
            ""MaximumDiscountAmount"", ""OrderMinimumAmount"", ""StartDate"", ""EndDate"", ""RequiresCouponCode"", ""CouponCode"", ""DiscountLimitationId"", ""LimitationTimes"", ""IsFirstOrder"",
            ""NotApplayToProductHaveOldPrice"", ""Active"") VALUES (@p0, false, 0, 10, 0, 0, now(), now() + interval '30 days', false, '', 122, 0, false, false, true) RETURNING ""DiscountUID"")
            INSERT INTO ""DiscountLanguage"" SELECT ""DiscountUID"", 2, @p1, '', now(), 1, now(), 1 FROM d RETURNING ""DiscountID""", typeId, name);

        static int Country(string name) => Db.Scalar<int>(@"INSERT INTO ""Country"" (""Name"") VALUES (@p0) RETURNING ""Id""", name);

        static int State(int countryId, string name) => Db.Scalar<int>(@"INSERT INTO ""StateProvince"" (""CountryId"", ""Name"") VALUES (@p0, @p1) RETURNING ""Id""", countryId, name);

        /// <summary>
        /// Every field except the city is fixed. The order-page and shop-mail tests check the name,
        /// company and VAT number set here.
        /// </summary>
        static int Address(string city) => Db.Scalar<int>(@"INSERT INTO ""Address"" (""FirstName"", ""LastName"", ""Email"", ""Company"", ""CountryId"", ""City"", ""Address1"", ""ZipPostalCode"",
            ""PhoneNumber"", ""VatNumber"", ""CreatedOnUtc"") VALUES ('Mona', 'Adel', 'mona@solmemex.test', 'Adel & Co', 32, @p0, '5 Nile street', '11511', '0100 555 1234', 'VAT-77', now()) RETURNING ""Id""", city);

        /// <summary>An order of 2 × the product at 25 (sub-total 50, shipping 10, total 60) billed to a new address in <paramref name="city"/>.</summary>
        static int Order(int customerId, int productId, string city, string number) => Db.Scalar<int>(@"WITH o AS (INSERT INTO ""Order"" (""OrderGuid"", ""OrderGuidInt"", ""CustomerId"", ""StoreId"",
            ""CustomerLanguageId"", ""CustomerCurrencyCode"", ""BillingAddressId"", ""ShippingAddressId"", ""OrderStatusId"", ""ShippingStatusId"", ""PaymentStatusId"", ""ShippingProviderID"",
            ""OrderSubtotalExclTax"", ""OrderSubTotalDiscountExclTax"", ""OrderShippingExclTax"", ""OrderDiscount"", ""OrderTotal"", ""CreatedOnUtc"")
            VALUES (gen_random_uuid(), @p3, @p0, 0, 1, 'EGP', @p2, @p2, 1, 1, 1, 0, 50, 0, 10, 0, 60, now()) RETURNING ""OrderUID"")
            INSERT INTO ""OrderItem"" (""OrderItemGuid"", ""OrderId"", ""ProductId"", ""Quantity"", ""UnitPriceExclTax"", ""PriceExclTax"") SELECT gen_random_uuid(), ""OrderUID"", @p1, 2, 25, 50 FROM o
            RETURNING ""OrderId""", customerId, productId, Address(city), number);

        /// <summary>
        /// Gives nine digits, from 100000000 up to 999999998, because Next excludes its upper
        /// bound.
        /// </summary>
        static string Number() => Random.Shared.Next(100000000, 999999999).ToString();

        // A-27, A-28
        [Fact]
        public async Task A_discount_type_is_created_with_its_flags_edited_and_deleted()
        {
            string name = Db.Unique("Type ");
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "DiscountTypes/DiscountTypeAddEdit.aspx");
            // Checkboxes given "on" are posted as checked. CH_CouponCode is left out, so the new
            // type must have its coupon flag off.
            await b.Submit("BtnSubmit", V("TxtDiscountTypeName", name, "TxtDiscountTypeBrief", "Brief", "CH_Active", "on", "CH_Percentage", "on", "CH_BuyNGetN", "on"));
            Assert.EndsWith("/DiscountTypeList", b.Url.AbsolutePath);
            Assert.True(HasRow(b, name));
            // Finds the new row by name and checks the stored flags in the same query; if any flag
            // is wrong, id becomes 0.
            int id = Db.Scalar<int>(@"SELECT ""DiscountTypeUID"" FROM ""DiscountType"" WHERE ""DiscountTypeName"" = @p0 AND ""IsUsePercentage"" AND ""IsAvailable_BuyN_GetNfree"" AND NOT ""IsAvailableCouponCode""", name);

            await b.Get(M + "DiscountTypes/DiscountTypeAddEdit.aspx?id=" + id);
            Assert.Equal(name, b.Fields()[b.Name("TxtDiscountTypeName")]);
            // The checked box's field is present among the form values when the page loads.
            Assert.True(b.Fields().ContainsKey(b.Name("CH_Percentage")));
            // Posting null for CH_Percentage clears that box while CH_CouponCode is checked, so
            // the two stored flags swap. The next query finds the row by its new name.
            await b.Submit("BtnSubmit", V("TxtDiscountTypeName", name + " v2", "CH_Percentage", null, "CH_CouponCode", "on"));
            Assert.True(Db.Scalar<bool>(@"SELECT ""IsAvailableCouponCode"" AND NOT ""IsUsePercentage"" FROM ""DiscountType"" WHERE ""DiscountTypeName"" = @p0", name + " v2"));

            await b.Get(M + "DiscountTypes/DiscountTypeAddEdit.aspx?id=" + id);
            await b.Submit("Btn_Delete");
            Assert.EndsWith("/DiscountTypeList", b.Url.AbsolutePath);
            // count(*) is bigint, hence the comparison with a long.
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""DiscountType"" WHERE ""DiscountTypeUID"" = @p0", id));
        }

        // A-23, A-24
        [Fact]
        public async Task A_discount_is_created_with_the_form_of_its_type_listed_and_edited()
        {
            string name = Db.Unique("Summer "), code = Db.Unique("C");
            // Only the coupon flag is set, so the form should offer coupon and amount fields but
            // no percentage or minimum-amount field.
            int type = DiscountType(Db.Unique("Coupon type "), coupon: true);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Discounts/DiscountAddEdit.aspx");
            // Choosing the type posts the dropdown back, and the form is rebuilt for that type.
            await b.Submit("Ddl_DiscountType", V("Ddl_DiscountType", type.ToString()));
            // Controls are matched by id suffix because server controls get prefixed client ids.
            Assert.NotNull(b.Doc.QuerySelector("[id$=_UseCouponCode]"));
            Assert.NotNull(b.Doc.QuerySelector("[id$=_AmountValue]"));
            Assert.Null(b.Doc.QuerySelector("[id$=_UsePercentage]"));
            Assert.Null(b.Doc.QuerySelector("[id$=_OrderMinimumAmount]"));

            // Save-and-continue keeps the page open on the new discount. Date and time are posted
            // in separate fields.
            await b.Submit("Btn_SaveContinue", V("TxtDiscountName", name, "TxtDiscountDescription", "Ten off", "TxtDiscountStartDate", "01-Jun-2026", "txt_DiscountStartTime", "08:00:00",
                "TxtDiscountEndDate", "30-Jun-2026", "txt_DiscountEndTime", "23:00:00", "Txt_AmountValue", "10", "CH_UseCouponCode", "on", "Txt_CouponCode", code,
                "Ddl_TypeLimitation", "123", "Txt_LimitationCount", "5", "CH_Active", "on"));
            // The start and end columns must combine each date field with its time field.
            // Limitation 123 and count 5 come from the form.
            int id = Db.Scalar<int>(@"SELECT ""DiscountUID"" FROM ""Discount"" WHERE ""CouponCode"" = @p0 AND ""DiscountAmount"" = 10 AND ""RequiresCouponCode"" AND ""Active""
                AND ""DiscountLimitationId"" = 123 AND ""LimitationTimes"" = 5 AND ""StartDate"" = '2026-06-01 08:00' AND ""EndDate"" = '2026-06-30 23:00' AND ""DiscountTypeID"" = @p1", code, type);
            // The page reloads on the new discount's own id.
            Assert.Equal("?id=" + id, b.Url.Query);
            Assert.Equal(name, b.Fields()[b.Name("TxtDiscountName")]);
            Assert.Equal("01-Jun-2026", b.Fields()[b.Name("TxtDiscountStartDate")]);

            await b.Get(M + "Discounts/DiscountList.aspx");
            Assert.True(HasRow(b, name));
            // The list row for the discount also shows its coupon code.
            Assert.Contains(code, b.Doc.QuerySelectorAll("tr").Last(tr => tr.TextContent.Contains(name)).TextContent);

            await b.Get(M + "Discounts/DiscountAddEdit.aspx?id=" + id);
            // Only the name and amount are posted. The checks then require the rename to land in
            // the language-2 row and the amount to become 15.
            await b.Submit("Btn_SaveContinue", V("TxtDiscountName", name + " v2", "Txt_AmountValue", "15"));
            Assert.Equal(name + " v2", Db.Scalar<string>(@"SELECT ""DiscountName"" FROM ""DiscountLanguage"" WHERE ""DiscountID"" = @p0 AND ""DiscountLanguageID"" = 2", id));
            Assert.Equal(15m, Db.Scalar<decimal>(@"SELECT ""DiscountAmount"" FROM ""Discount"" WHERE ""DiscountUID"" = @p0", id));
        }

        [Fact]
        public async Task The_discount_form_switches_percentage_and_amount_and_hides_the_count_for_unlimited()
        {
            // A type with only the percentage flag set, so the form offers the percentage
            // checkbox.
            int type = DiscountType(Db.Unique("Percent type "), percentage: true);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Discounts/DiscountAddEdit.aspx");
            await b.Submit("Ddl_DiscountType", V("Ddl_DiscountType", type.ToString()));
            Assert.NotNull(b.Doc.QuerySelector("[id$=_UsePercentage]"));
            // Checking the box swaps the amount field for a percentage field, and clearing it
            // swaps them back.
            await b.Submit("CH_UsePercentage", V("CH_UsePercentage", "on"));
            Assert.NotNull(b.Doc.QuerySelector("[id$=_PercentageValue]"));
            Assert.Null(b.Doc.QuerySelector("[id$=_AmountValue]"));
            await b.Submit("CH_UsePercentage", V("CH_UsePercentage", null));
            Assert.Null(b.Doc.QuerySelector("[id$=_PercentageValue]"));
            Assert.NotNull(b.Doc.QuerySelector("[id$=_AmountValue]"));

            // Limitation 124 shows the count field and 122 hides it; 122 is also the value the
            // Discount helper stores.
            await b.Submit("Ddl_TypeLimitation", V("Ddl_TypeLimitation", "124"));
            Assert.NotNull(b.Doc.QuerySelector("[id$=_LimitationCount]"));
            await b.Submit("Ddl_TypeLimitation", V("Ddl_TypeLimitation", "122"));
            Assert.Null(b.Doc.QuerySelector("[id$=_LimitationCount]"));
        }

        // A-25
        [Fact]
        public async Task Products_of_a_category_are_assigned_to_a_discount_and_taken_off_again()
        {
            string cat = Db.Unique("Creams "), p1Name = Db.Unique("Day cream "), p2Name = Db.Unique("Night cream ");
            // Creates a published top-level category with a language-2 name and returns its
            // CategoryID.
            int category = Db.Scalar<int>(@"WITH c AS (INSERT INTO ""Category"" (""ParentCategoryId"", ""IncludeInTopMenu"", ""Published"", ""ShowOnHomePage"", ""DisplayOrder"", ""CreatedOnUtc"", ""UpdatedOnUtc"")
                VALUES (0, false, true, false, 0, now(), now()) RETURNING ""Id"") INSERT INTO ""CategoryLanguage"" (""CategoryID"", ""LanguageID"", ""CategoryName"") SELECT ""Id"", 2, @p0 FROM c RETURNING ""CategoryID""", cat);
            int p1 = Product(p1Name), p2 = Product(p2Name);
            // A positional insert: each row holds the product, the category and display order 0.
            Db.Exec(@"INSERT INTO ""Product_Category_Mapping"" VALUES (@p0, @p2, 0), (@p1, @p2, 0)", p1, p2, category);
            // The discount's type has only the default flags set.
            int discount = Discount(DiscountType(Db.Unique("Products type ")), Db.Unique("Creams off "));

            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Discounts/DiscountAddEdit.aspx?id=" + discount);
            await b.Submit("Ddl_CategoryOfProduct", V("Ddl_CategoryOfProduct", category.ToString()));
            // Choosing the category fills the available list with its two products. The names are
            // sorted so the check does not depend on option order.
            Assert.Equal(new[] { p1Name, p2Name }, b.Doc.QuerySelectorAll("[id$=Lst_All] option").Select(o => o.TextContent).OrderBy(t => t));

            // p1 is posted as selected and p2 as still available, so only p1 must be stored.
            await b.Submit("BtnSubmit", V("Lst_Selected", p1.ToString(), "Lst_All", p2.ToString()));
            // Joins the applied product ids with commas. With no rows, string_agg returns NULL,
            // which Scalar turns into null.
            string applied = @"SELECT string_agg(""Product_Id""::text, ',') FROM ""Discount_AppliedToProducts"" WHERE ""Discount_Id"" = @p0";
            Assert.Equal(p1.ToString(), Db.Scalar<string>(applied, discount));
            Assert.Equal(new[] { p1Name }, b.Doc.QuerySelectorAll("[id$=Lst_Selected] option").Select(o => o.TextContent));

            // Reloading and choosing the category again shows the stored assignment: p1 is only in
            // the selected list.
            await b.Get(M + "Discounts/DiscountAddEdit.aspx?id=" + discount);
            await b.Submit("Ddl_CategoryOfProduct", V("Ddl_CategoryOfProduct", category.ToString()));
            Assert.Equal(new[] { p2Name }, b.Doc.QuerySelectorAll("[id$=Lst_All] option").Select(o => o.TextContent));
            Assert.Equal(new[] { p1Name }, b.Doc.QuerySelectorAll("[id$=Lst_Selected] option").Select(o => o.TextContent));
            // Posting an empty selected list removes every assignment.
            await b.Submit("BtnSubmit", V("Lst_Selected", null, "Lst_All", p1 + "," + p2));
            Assert.Null(Db.Scalar<string>(applied, discount));
        }

        // A-26
        [Fact]
        public async Task Buy_n_get_n_free_tiers_are_added_and_deleted_only_for_types_that_allow_them()
        {
            int discount = Discount(DiscountType(Db.Unique("Bundle type "), buyNGetN: true), Db.Unique("Bundle "));
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Discounts/DiscountAddEdit.aspx?id=" + discount);
            // Adds a tier of buy 3, get 1 free, which the type allows through its buyNGetN flag.
            await b.Submit("Btn_SaveSitting", V("Txt_PurcahseQuantity", "3", "Txt_FreeQuantity", "1"));
            Assert.Equal(1, Db.Scalar<int>(@"SELECT ""GetNfree"" FROM ""Discount_ByNgetN_List"" WHERE ""DiscountID"" = @p0 AND ""BuyN"" = 3", discount));
            // The tier's row is the one whose first cell reads 3. Rows without a td cell give null
            // there and are skipped.
            var row = b.Doc.QuerySelectorAll("[id$=AvailableBuyNGetN] tr").Last(tr => tr.QuerySelector("td")?.TextContent == "3");
            // Posts back that row's link, which deletes the tier.
            await b.Submit(Regex.Match(row.QuerySelector("a").GetAttribute("href"), @"__doPostBack\('([^']+)'").Groups[1].Value);
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""Discount_ByNgetN_List"" WHERE ""DiscountID"" = @p0", discount));

            // A discount whose type lacks the flag shows a notice instead of the tier table.
            await b.Get(M + "Discounts/DiscountAddEdit.aspx?id=" + Discount(DiscountType(Db.Unique("Plain type ")), Db.Unique("Plain ")));
            Assert.Null(b.Doc.QuerySelector("[id$=_AvailableBuyNGetN]"));
            Assert.Contains("Buy N get N free is not available for this discount type", b.Html);
        }

        // A-29, A-30
        [Fact]
        public async Task Shipping_fee_tiers_are_added_edited_listed_per_country_and_deleted()
        {
            int country = Country(Db.Unique("Land ")), state = State(country, Db.Unique("North "));
            // A second country with its own state, so the dropdown check below shows that states
            // are filtered by the requested country.
            State(Country(Db.Unique("Land ")), Db.Unique("Elsewhere "));
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Sales/ShippingFeesAddEdit.aspx?CountryID=" + country);
            // The dropdown holds an empty option and the one state of this country, nothing else.
            Assert.Equal(new[] { "", state.ToString() }, b.Doc.QuerySelectorAll("select[name$='DdlStateProvinces'] option").Select(o => o.GetAttribute("value")));
            // The first tier, 1 item for a fee of 30, returns to the list.
            await b.Submit("BtnSubmit", V("DdlStateProvinces", state.ToString(), "TxtShippingItemsCount", "1", "TxtShippingFees", "30"));
            Assert.EndsWith("/ShippingFeesList", b.Url.AbsolutePath);
            await b.Get(M + "Sales/ShippingFeesAddEdit.aspx?CountryID=" + country);
            // A second tier for 3 items; the list comes back for the same country.
            await b.Submit("BtnSubmit", V("DdlStateProvinces", state.ToString(), "TxtShippingItemsCount", "3", "TxtShippingFees", "75.5"));
            Assert.Equal("?CountryID=" + country, b.Url.Query);
            // Skips the header row; the third cell holds the item count.
            var counts = b.Doc.QuerySelectorAll("tr").Skip(1).Select(tr => tr.Children[2].TextContent).ToList();
            Assert.Equal(new[] { "1", "3" }, counts);

            int fee = Db.Scalar<int>(@"SELECT ""ShippingFees_ID"" FROM ""ShippingFee"" WHERE ""StateProvinceID"" = @p0 AND ""ShippingItemsCount"" = 3 AND ""ShippingFees"" = 75.5 AND ""CountryID"" = @p1", state, country);
            await b.Get(M + "Sales/ShippingFeesAddEdit.aspx?Id=" + fee + "&CountryID=" + country);
            Assert.Equal("3", b.Fields()[b.Name("TxtShippingItemsCount")]);
            // An empty state makes the tier apply to all states of the country, stored as
            // StateProvinceID NULL, and the count becomes 4.
            await b.Submit("BtnSubmit", V("DdlStateProvinces", "", "TxtShippingItemsCount", "4"));
            Assert.True(Db.Scalar<bool>(@"SELECT ""StateProvinceID"" IS NULL AND ""ShippingItemsCount"" = 4 FROM ""ShippingFee"" WHERE ""ShippingFees_ID"" = @p0", fee));

            await b.Get(M + "Sales/ShippingFeesList.aspx?CountryID=" + country);
            // Filtering by the state leaves only its 1-item tier, because the edited tier now
            // applies to all states.
            await b.Submit("DdlStateProvinces", V("DdlStateProvinces", state.ToString()));
            Assert.Single(b.Doc.QuerySelectorAll("tr").Skip(1));
            await b.Get(M + "Sales/ShippingFeesList.aspx?CountryID=" + country);
            // The all-states tier is labelled "All States" in the list, and deleting it removes it
            // from both the page and the table.
            await RowCommand(b, "All States", "Delete");
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""ShippingFee"" WHERE ""ShippingFees_ID"" = @p0", fee));
            Assert.False(HasRow(b, "All States"));
        }

        [Fact]
        public async Task The_first_fee_tier_of_a_state_must_be_for_one_item()
        {
            int country = Country(Db.Unique("Land ")), state = State(country, Db.Unique("South "));
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Sales/ShippingFeesAddEdit.aspx?CountryID=" + country);
            // A 2-item tier with no 1-item tier yet for this state is refused, and nothing is
            // stored.
            await b.Submit("BtnSubmit", V("DdlStateProvinces", state.ToString(), "TxtShippingItemsCount", "2", "TxtShippingFees", "40"));
            Assert.Contains("Add the fee for 1 item first", b.Html);
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""ShippingFee"" WHERE ""StateProvinceID"" = @p0", state));

            // the same for all states of a country, whatever fees another country has
            Db.Exec(@"INSERT INTO ""ShippingFee"" (""CountryID"", ""ShippingItemsCount"", ""ShippingFees"") VALUES (@p0, 1, 20)", Country(Db.Unique("Land ")));
            await b.Get(M + "Sales/ShippingFeesAddEdit.aspx?CountryID=" + country);
            // Posting with no state tests the country-wide case; the 1-item fee inserted above
            // belongs to another country.
            await b.Submit("BtnSubmit", V("DdlStateProvinces", "", "TxtShippingItemsCount", "2", "TxtShippingFees", "40"));
            Assert.Contains("Add the fee for 1 item first", b.Html);
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""ShippingFee"" WHERE ""CountryID"" = @p0", country));
        }

        // A-31, A-32
        [Fact]
        public async Task States_are_added_edited_listed_per_country_and_deleted()
        {
            int country = Country(Db.Unique("Land ")), other = Country(Db.Unique("Land "));
            string name = Db.Unique("Delta ");
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Configurations/StateProvincesAddEdit.aspx?CountryID=" + country);
            // Saving returns to the list for the same country, which shows the new state.
            await b.Submit("BtnSubmit", V("TxtStateProvince", name));
            Assert.Equal("?CountryID=" + country, b.Url.Query);
            Assert.True(HasRow(b, name));
            int id = Db.Scalar<int>(@"SELECT ""Id"" FROM ""StateProvince"" WHERE ""Name"" = @p0 AND ""CountryId"" = @p1", name, country);

            await b.Get(M + "Configurations/StateProvincesAddEdit.aspx?Id=" + id + "&CountryID=" + country);
            Assert.Equal(name, b.Fields()[b.Name("TxtStateProvince")]);
            // Posting another country moves the state there along with the rename.
            await b.Submit("BtnSubmit", V("TxtStateProvince", name + " v2", "DdlCountries", other.ToString()));
            Assert.Equal(other, Db.Scalar<int>(@"SELECT ""CountryId"" FROM ""StateProvince"" WHERE ""Id"" = @p0 AND ""Name"" = @p1", id, name + " v2"));
            Assert.True(HasRow(b, name + " v2"));
            await b.Get(M + "Configurations/StateProvincesList.aspx?CountryID=" + country);
            // This passes because the renamed state left this country's list; HasRow(name) would
            // also match the new name.
            Assert.False(HasRow(b, name));

            // Without CountryID the list is filtered through its own country dropdown, which is
            // posted back next.
            await b.Get(M + "Configurations/StateProvincesList.aspx");
            await b.Submit("DdlCountries", V("DdlCountries", other.ToString()));
            await RowCommand(b, name + " v2", "Delete");
            Assert.False(HasRow(b, name + " v2"));
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""StateProvince"" WHERE ""Id"" = @p0", id));
        }

        [Fact]
        public async Task A_state_with_shipping_fees_is_not_deleted()
        {
            int country = Country(Db.Unique("Land "));
            string name = Db.Unique("Coast ");
            int state = State(country, name);
            // A 1-item fee tied to the state must block its deletion.
            Db.Exec(@"INSERT INTO ""ShippingFee"" (""CountryID"", ""StateProvinceID"", ""ShippingItemsCount"", ""ShippingFees"") VALUES (@p0, @p1, 1, 20)", country, state);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Configurations/StateProvincesList.aspx?CountryID=" + country);
            await RowCommand(b, name, "Delete");
            // The doubled backslash in C# is a single backslash in the page, escaping the quote
            // inside the MessageShow script string.
            Assert.Contains("MessageShow('Can\\'t delete the state, please remove the fees linked with this state first')", b.Html);
            Assert.Equal(1L, Db.Scalar<long>(@"SELECT count(*) FROM ""StateProvince"" WHERE ""Id"" = @p0", state));
        }

        // A-33
        [Fact]
        public async Task Orders_are_listed_marked_paid_and_deleted()
        {
            string user = Db.Unique("buyer");
            string number = Number();
            int customer = Db.CreateUser(user, "pass", 3);
            int order = Order(customer, Product(Db.Unique("Soap ")), "Giza", number);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Sales/OrderList.aspx");
            // The row is found by the e-mail address CreateUser builds, and Single also proves
            // that only one row has it.
            var row = b.Doc.QuerySelectorAll("tr").Single(tr => tr.TextContent.Contains(user + "@solmemex.test"));
            Assert.Contains(number, row.TextContent);
            // The stored total of 60, as the list formats it.
            Assert.Contains("60.00", row.TextContent);
            Assert.Contains("Not Paid", row.TextContent);

            // Matching on the user name plus "@" picks the order row. Each command reloads the
            // list, so the row is looked up again every time.
            await RowCommand(b, user + "@", "Mark paid");
            Assert.True(Db.Scalar<bool>(@"SELECT ""IsPaid"" FROM ""Order"" WHERE ""OrderUID"" = @p0", order));
            Assert.Contains("Mark not paid", b.Doc.QuerySelectorAll("tr").Single(tr => tr.TextContent.Contains(user + "@")).TextContent);
            await RowCommand(b, user + "@", "Mark not paid");
            Assert.False(Db.Scalar<bool>(@"SELECT ""IsPaid"" FROM ""Order"" WHERE ""OrderUID"" = @p0", order));

            // Deleting the order also removes its items, as both counts check.
            await RowCommand(b, user + "@", "Delete");
            Assert.False(HasRow(b, user + "@"));
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""OrderItem"" WHERE ""OrderId"" = @p0", order));
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""Order"" WHERE ""OrderUID"" = @p0", order));
        }

        // A-34, M-01, M-02
        [Fact]
        public async Task An_order_is_shown_its_two_mails_are_sent_again_and_it_is_deleted()
        {
            string user = Db.Unique("buyer"), product = Db.Unique("Rose oil "), city = Db.Unique("Luxor "), number = Number();
            int customer = Db.CreateUser(user, "pass", 3);
            int order = Order(customer, Product(product), city, number);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Sales/OrderAddEdit.aspx?OrderID=" + order);
            // The number stored by Order shows as the order id. The name, company and city come
            // from the billing address that Address created.
            Assert.Equal(number, b.Text("[id$=orderidlbl]"));
            Assert.Equal("Mona Adel", b.Text("[id$=namelbl]"));
            Assert.Equal("Adel & Co", b.Text("[id$=companylbl]"));
            Assert.Equal(city, b.Text("[id$=citylbl]"));
            Assert.Equal("Egypt", b.Text("[id$=countrylbl]"));
            Assert.Equal("Not Paid", b.Text("[id$=LblResult]"));
            Assert.Equal("70.0000EGP", b.Text("[id$=totallbl]"));
            Assert.Contains(product, b.Doc.QuerySelectorAll("tr").Last(tr => tr.TextContent.Contains(product)).TextContent);
            // No mail names the city yet; this call waits Find's full polling time because nothing
            // matches.
            Assert.Empty(Mailbox.Find(city));

            // SendMail=1 sends the two order mails again.
            await b.Get(M + "Sales/OrderAddEdit.aspx?OrderID=" + order + "&SendMail=1");
            // The shop mail is the only one that names the city. The customer's confirmation is
            // the mail to the user's address that does not.
            string shop = Assert.Single(Mailbox.Find(city)), confirmation = Assert.Single(Mailbox.Find(user + "@solmemex.test").Where(m => !m.Contains(city)));
            Assert.Contains("To: shop@solmemex.test", shop);
            // The subject must match exactly, spaces included.
            Assert.Contains("Subject: Sample Shop -  New order #" + number + " placed", shop);
            Assert.Contains("VAT-77", shop);
            Assert.Contains("To: " + user + "@solmemex.test", confirmation);
            Assert.Contains("Subject: Sample Shop - order #" + number + " placed", confirmation);
            // "Test" is the first name that CreateUser stores.
            Assert.Contains("Dear Test,", confirmation);
            foreach (var mail in new[] { shop, confirmation })
            {
                Assert.Contains("<b>" + product + "</b>", mail);
                Assert.DoesNotContain("@@", mail);
                Assert.DoesNotContain("<%", mail);
            }

            // Deleting from the detail page returns to the list, and opening the deleted id
            // afterwards redirects there too.
            await b.Submit("Btn_Delete");
            Assert.EndsWith("/OrderList", b.Url.AbsolutePath);
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""Order"" WHERE ""OrderUID"" = @p0", order));
            await b.Get(M + "Sales/OrderAddEdit.aspx?OrderID=" + order);
            Assert.EndsWith("/OrderList", b.Url.AbsolutePath);
        }

        // A-35, A-36
        [Fact]
        public async Task A_customer_is_created_listed_and_deleted()
        {
            string user = Db.Unique("shopper");
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Customers/CustomerAddEdit.aspx");
            // Creates a customer through the form with a birth date, gender 2 and the active flag
            // set.
            await b.Submit("Btn_Save", V("TxtFirstName", "Sara", "TxtLastName", "Nabil", "TxtBirthdate", "1990-04-02", "TxtEmail", user + "@solmemex.test", "TxtUname", user,
                "TxtPass", "s3cret", "RblGender", "2", "DdlIsActive", "True", "DdlChangePassNextLogin", "False"));
            Assert.EndsWith("/Customers/CustomerList", b.Url.AbsolutePath);
            Assert.Contains("Sara", b.Doc.QuerySelectorAll("tr").Single(tr => tr.TextContent.Contains(user)).TextContent);
            // The salt the site generated is read back, so the expected hash can be computed.
            string salt = Db.Scalar<string>(@"SELECT ""PasswordSalt"" FROM ""Customer"" WHERE ""Username"" = @p0", user);
            // The stored hash must equal Db.Hash for the posted password. The customer must also
            // be mapped to role 3 with the posted gender, birth date and active flag. Any mismatch
            // gives id 0.
            int id = Db.Scalar<int>(@"SELECT c.""Id"" FROM ""Customer"" c JOIN ""Customer_CustomerRole_Mapping"" m ON m.""Customer_Id"" = c.""Id"" AND m.""CustomerRole_Id"" = 3
                WHERE c.""Username"" = @p0 AND c.""Password"" = @p1 AND c.""Gender"" = 2 AND c.""Active"" AND c.""DateOfBirth"" = '1990-04-02'", user, Db.Hash(user, "s3cret", salt));

            await b.Get(M + "Customers/CustomerAddEdit.aspx?id=" + id);
            await b.Submit("Btn_Delete");
            Assert.EndsWith("/Customers/CustomerList", b.Url.AbsolutePath);
            Assert.False(HasRow(b, user));
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""Customer"" WHERE ""Id"" = @p0", id));
        }

        // A-36
        [Fact]
        public async Task A_customer_is_edited_and_shows_addresses_cart_and_orders()
        {
            string user = Db.Unique("shopper"), product = Db.Unique("Lip balm "), city = Db.Unique("Aswan "), number = Number();
            int id = Db.CreateUser(user, "pass", 3), productId = Product(product);
            // A positional insert linking the customer to a new address in the city.
            Db.Exec(@"INSERT INTO ""CustomerAddress"" VALUES (@p0, @p1, true, now())", id, Address(city));
            // Puts three of the product in the customer's cart.
            Db.Exec(@"INSERT INTO ""ShoppingCartItem"" (""CustomerId"", ""StoreId"", ""ShoppingCartTypeId"", ""ProductId"", ""Quantity"", ""CreatedOnUtc"", ""UpdatedOnUtc"") VALUES (@p0, 0, 1, @p1, 3, now(), now())", id, productId);
            // One order with a total of 60, which the total-orders label must show.
            Order(id, productId, "Cairo", number);

            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Customers/CustomerAddEdit.aspx?id=" + id);
            Assert.Equal(user, b.Fields()[b.Name("TxtUname")]);
            Assert.Contains(city, b.Text("table.addresses"));
            Assert.Contains(product, b.Text("table.cart"));
            Assert.Contains(number, b.Text("table.orders"));
            Assert.Contains("60.00", b.Text("[id$=lbl_totalorders]"));

            // Save-and-continue stays on the customer and shows the saved first name.
            await b.Submit("Btn_SaveContinue", V("TxtFirstName", "Hoda", "TxtLastName", "Samir", "RblGender", "1", "DdlIsActive", "False"));
            Assert.Equal("?id=" + id, b.Url.Query);
            Assert.True(Db.Scalar<bool>(@"SELECT ""FirstName"" = 'Hoda' AND ""LastName"" = 'Samir' AND ""Gender"" = 1 AND NOT ""Active"" FROM ""Customer"" WHERE ""Id"" = @p0", id));
            Assert.Equal("Hoda", b.Fields()[b.Name("TxtFirstName")]);
        }

        [Fact]
        public async Task A_username_already_taken_by_a_customer_is_refused()
        {
            string taken = Db.Unique("shopper"), other = Db.Unique("shopper");
            Db.CreateUser(taken, "pass", 3);
            int otherId = Db.CreateUser(other, "pass", 3);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Customers/CustomerAddEdit.aspx");
            // A username already taken by another customer is refused with a message, and no
            // second row with that name appears.
            await b.Submit("Btn_Save", V("TxtFirstName", "A", "TxtLastName", "B", "TxtEmail", "a@b.test", "TxtUname", taken, "TxtPass", "x", "RblGender", "1"));
            Assert.Contains("MessageShow('Username used please try another username')", b.Html);
            Assert.Equal(1L, Db.Scalar<long>(@"SELECT count(*) FROM ""Customer"" WHERE ""Username"" = @p0", taken));

            await b.Get(M + "Customers/CustomerAddEdit.aspx?id=" + otherId);
            // Renaming another customer to the taken name leaves the whole record unchanged: the
            // first name is still 'Test' and the username is the old one.
            await b.Submit("Btn_Save", V("TxtUname", taken, "TxtFirstName", "Changed", "RblGender", "1"));
            Assert.Equal("Test", Db.Scalar<string>(@"SELECT ""FirstName"" FROM ""Customer"" WHERE ""Id"" = @p0", otherId));
            Assert.Equal(other, Db.Scalar<string>(@"SELECT ""Username"" FROM ""Customer"" WHERE ""Id"" = @p0", otherId));
        }

        [Fact]
        public async Task Only_customers_open_in_the_customer_form()
        {
            // A user in role 1 is refused by the customer form, which returns to the list with a
            // note.
            int backOffice = Db.CreateUser(Db.Unique("clerk"), "pass", 1);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Customers/CustomerAddEdit.aspx?id=" + backOffice);
            Assert.EndsWith("/Customers/CustomerList", b.Url.AbsolutePath);
            Assert.Contains("Customer Not Found", b.Text(".note"));
        }

        // A-37
        [Fact]
        public async Task An_administrator_changes_a_customers_password_to_one_the_login_accepts()
        {
            // A mixed-case name: Hash lowercases the name, so the stored hash only matches if the
            // site does the same.
            string user = Db.Unique("Shopper");
            int id = Db.CreateUser(user, "old-pass", 3);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Customers/CustomerAddEdit.aspx?id=" + id);
            await b.Submit("BtnChangePass", V("TxtPass", "new-pass"));
            // The salt is read after the change, so the check holds whether or not the site
            // replaces it.
            string salt = Db.Scalar<string>(@"SELECT ""PasswordSalt"" FROM ""Customer"" WHERE ""Id"" = @p0", id);
            Assert.Equal(Db.Hash(user, "new-pass", salt), Db.Scalar<string>(@"SELECT ""Password"" FROM ""Customer"" WHERE ""Id"" = @p0", id));
        }

        // A-38
        [Fact]
        public async Task Product_ratings_are_listed_and_deleted()
        {
            string review = Db.Unique("Lovely scent ");
            int customer = Db.CreateUser(Db.Unique("rater"), "pass", 3);
            int id = Db.Scalar<int>(@"INSERT INTO ""ProductReview"" (""ProductId"", ""CustomerId"", ""Rating"", ""ReviewText"", ""CreatedOnUtc"") VALUES (@p0, @p1, 4, @p2, now()) RETURNING ""Id""",
                Product(Db.Unique("Perfume ")), customer, review);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Customers/RateList.aspx");
            // The third cell of the review's row shows its rating of 4.
            Assert.Contains("4", b.Doc.QuerySelectorAll("tr").Single(tr => tr.TextContent.Contains(review)).Children[2].TextContent);
            // Deleting removes the review from both the page and the table.
            await RowCommand(b, review, "Delete");
            Assert.False(HasRow(b, review));
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""ProductReview"" WHERE ""Id"" = @p0", id));
        }

        // A-39
        [Fact]
        public async Task Product_visit_counts_are_shown_and_reset()
        {
            string name = Db.Unique("Shampoo ");
            // The product starts at 7 visits.
            int id = Product(name, 7);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Customers/VisitorsProductsList.aspx");
            Assert.Equal("7", b.Doc.QuerySelectorAll("tr").Single(tr => tr.TextContent.Contains(name)).Children[2].TextContent);
            // Reset sets the count to 0, both in the reloaded list and in the product row.
            await RowCommand(b, name, "Reset");
            Assert.Equal("0", b.Doc.QuerySelectorAll("tr").Single(tr => tr.TextContent.Contains(name)).Children[2].TextContent);
            Assert.Equal(0, Db.Scalar<int>(@"SELECT ""VisitorCounter"" FROM ""Product"" WHERE ""Id"" = @p0", id));
        }
    }
}
