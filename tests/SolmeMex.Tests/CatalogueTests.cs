/*
 * End-to-end tests of the back office catalogue pages: products with their pictures,
 * specifications, attributes and related products, plus categories, brands, product attributes and
 * specification attributes. Each test seeds its rows with SQL helpers that insert a base row
 * together with its language-2 text row. It then logs in through AdminShellTests.LogIn, drives the
 * pages with Browser postbacks and checks both the rendered HTML and the database. Row finds the
 * postback link of one grid row by its text, V builds the values a Submit overrides, and PngWidth
 * shows how uploaded images were resized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace SolmeMex.Tests
{
    public class CatalogueTests
    {
        /// <summary>
        /// Path prefix of the back office module pages, joined with a module folder and a page
        /// name.
        /// </summary>
        const string M = "/Admins/Modules/";
        /// <summary>
        /// The same image bytes serve as every picture upload; the widths checked later show
        /// whether the site resized them.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        /// <summary>
        /// Pairs arguments as name, value: V("TxtName", "A", "CH_Active", null) gives TxtName = A
        /// and CH_Active = null, a field Submit removes. An odd count throws on the missing value,
        /// and a repeated name keeps its last value.
        /// </summary>
        static Dictionary<string, string> V(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>Posts back the link button <paramref name="button"/> of the table row that shows <paramref name="text"/>.</summary>
        static async Task<Browser> Row(Browser b, string text, string button, Dictionary<string, string> values = null)
        {
            // The last matching row is taken because a row that encloses a nested table also
            // contains the text and comes before the inner rows in document order.
            var row = b.Doc.QuerySelectorAll("tr").LastOrDefault(r => r.TextContent.Contains(text)) ?? throw new Exception($"no row {text} on {b.Url}\n{b.Html}");
            // Each link's href is matched for a __doPostBack target, and the first ending in $
            // plus the button id is taken. Links without a target give an empty string, and First
            // throws when the row has no such button.
            var target = row.QuerySelectorAll("a").Select(a => Regex.Match(a.GetAttribute("href") ?? "", @"__doPostBack\('([^']+)'").Groups[1].Value).First(n => n.EndsWith("$" + button));
            // Submit finds this full target among the page's __doPostBack names and posts it as
            // __EVENTTARGET.
            return await b.Submit(target, values);
        }

        /// <summary>
        /// Matches substrings, so a name that begins another name also matches the longer name's
        /// row.
        /// </summary>
        static bool HasRow(Browser b, string text) => b.Doc.QuerySelectorAll("tr").Any(r => r.TextContent.Contains(text));

        /// <summary>
        /// A PNG's IHDR width is the big-endian 32-bit number at bytes 16 to 19, after the 8-byte
        /// signature and the chunk's length and type. For example, bytes 0, 0, 3, 32 read as 800.
        /// </summary>
        static int PngWidth(byte[] png) => png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];

        /// <summary>
        /// One statement inserts an active brand, off home, and its language-2 row with the name
        /// and an email built from it, and returns the BrandID. The brand list test looks for that
        /// email.
        /// </summary>
        internal static int Brand(string name) => Db.Scalar<int>(@"WITH b AS (INSERT INTO ""Brand"" (""Active"", ""ShowOnHome"", ""DisplayOrder"", ""LogoImage"") VALUES (true, false, 1, '') RETURNING ""Id"")
            INSERT INTO ""BrandLanguage"" SELECT ""Id"", 2, @p0, '', @p0 || '@brand.test' FROM b RETURNING ""BrandID""", name);

        /// <summary>
        /// Same pattern for a published category off the top menu and home. Parent 0 is the level
        /// the create test expects for a category saved without a parent.
        /// </summary>
        static int Category(string name, int parent = 0) => Db.Scalar<int>(@"WITH c AS (INSERT INTO ""Category"" (""ParentCategoryId"", ""MainImage"", ""BannerImage"", ""IncludeInTopMenu"", ""Published"", ""ShowOnHomePage"", ""DisplayOrder"", ""CreatedOnUtc"", ""UpdatedOnUtc"")
            VALUES (@p1, '', '', false, true, false, 1, now(), now()) RETURNING ""Id"")
            INSERT INTO ""CategoryLanguage"" SELECT ""Id"", 2, @p0, '', '', '' FROM c RETURNING ""CategoryID""", name, parent);

        /// <summary>
        /// Seeds an unpublished product not shown on home, with stock 5. Tests that toggle
        /// Published and ShowOnHomePage start from false.
        /// </summary>
        static int Product(string name, int brand, decimal price = 100)
        {
            int id = Db.Scalar<int>(@"INSERT INTO ""Product"" (""BrandID"", ""Price"", ""OldPrice"", ""DiscountPercentage"", ""StockQuantity"", ""MinStockQuantity"", ""DisplayOrder"", ""Published"", ""ShowOnHomePage"", ""CreatedOnUtc"", ""UpdatedOnUtc"")
                VALUES (@p0, @p1, 0, 0, 5, 1, 1, false, false, now(), now()) RETURNING ""Id""", brand, price);
            // The insert is positional, so it follows the table's column order. The name goes into
            // the third and the last column.
            Db.Exec(@"INSERT INTO ""ProductLanguage"" VALUES (@p0, 2, @p1, '', '', '', '', '', '', @p1)", id, name);
            return id;
        }

        static int Count(string table, string where, params object[] args) => Db.Scalar<int>($@"SELECT count(*) FROM ""{table}"" WHERE {where}", args);

        [Fact]
        public async Task Product_list_filters_by_category_and_brand_toggles_flags_and_deletes_a_product()
        {
            // Two products of one brand, one of them mapped to the category, and a third of
            // another brand give each filter something to keep and something to drop.
            string tag = Db.Unique("Lst");
            int brand = Brand(tag + "B"), other = Brand(tag + "O"), cat = Category(tag + "C");
            int inCat = Product(tag + "InCat", brand), outCat = Product(tag + "OutCat", brand), otherBrand = Product(tag + "Other", other);
            Db.Exec(@"INSERT INTO ""Product_Category_Mapping"" VALUES (@p0, @p1, 1)", inCat, cat);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Products/ProductList");
            Assert.True(HasRow(b, tag + "InCat") && HasRow(b, tag + "OutCat") && HasRow(b, tag + "Other"));

            // The category list posts back on change, and choosing the category should leave only
            // the mapped product.
            await b.Submit("DdlParentCategory", V("DdlParentCategory", cat.ToString()));
            Assert.True(HasRow(b, tag + "InCat"));
            Assert.False(HasRow(b, tag + "OutCat"));
            // Setting the category back to 0 and choosing the other brand in the same postback
            // tests the brand filter on its own.
            await b.Submit("DdlParentCategory", V("DdlParentCategory", "0", "DdlBrand", other.ToString()));
            Assert.True(HasRow(b, tag + "Other"));
            Assert.False(HasRow(b, tag + "InCat"));
            // The first brand is chosen again so OutCat's row is on the page for the row actions
            // below.
            await b.Submit("DdlBrand", V("DdlBrand", brand.ToString()));

            // Publish and Home each flip a flag the seeded product has false, so both are expected
            // true afterwards, with Yes shown in the grid.
            await Row(b, tag + "OutCat", "BtnPublish");
            await Row(b, tag + "OutCat", "BtnHome");
            Assert.True(Db.Scalar<bool>(@"SELECT ""Published"" AND ""ShowOnHomePage"" FROM ""Product"" WHERE ""Id"" = @p0", outCat));
            Assert.Equal("Yes", b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(tag + "OutCat")).QuerySelector("a.published").TextContent);

            // Deleting must remove the product's language rows along with the product.
            await Row(b, tag + "OutCat", "BtnDel");
            Assert.False(HasRow(b, tag + "OutCat"));
            Assert.Equal(0, Count("Product", @"""Id"" = @p0", outCat) + Count("ProductLanguage", @"""ProductID"" = @p0", outCat));
        }

        [Fact]
        public async Task A_product_is_created_with_its_texts_relations_and_download_file_then_edited_and_deleted()
        {
            string name = Db.Unique("Prod");
            int brand = Brand(name + "B"), cat = Category(name + "C");
            var b = await AdminShellTests.LogIn();
            // A new product has no id yet, so the page asks for a save before pictures can be
            // added.
            await b.Get(M + "Products/ProductAddEdit");
            Assert.Contains("Save the product first to add pictures.", b.Html);
            // Save and continue posts every text field, the publish and new flags, one category,
            // the brand and a download file, which makes the post multipart.
            await b.Submit("Btn_SaveContinue", V("TxtName", name, "TxtSku", "SKU-" + name, "TxtShortDescription", "Short", "TxtFullDescription", "Full",
                "TxtTags", "tag", "TxtMetaTitle", "MT", "TxtMetaKeywords", "MK", "TxtMetaDescription", "MD", "CH_Published", "on", "CH_MarkAsNew", "on",
                "TxtAvailableStartDate", "2024-01-15", "TxtDisplayOrder", "3", "TxtPrice", "250.5", "TxtOldPrice", "300", "TxtStockQuantity", "12",
                "TxtMinStockQuantity", "2", "ListCategories", cat.ToString(), "DdlBrand", brand.ToString()), "", ("FileUpload_DownloaadFile", "manual.pdf", new byte[] { 1, 2, 3 }));

            // The id is looked up by the product's name. Save and continue is expected to reopen
            // the page in edit mode for that id.
            int id = Db.Scalar<int>(@"SELECT ""ProductID"" FROM ""ProductLanguage"" WHERE ""ProductName"" = @p0", name);
            Assert.Equal($"{M}Products/ProductAddEdit?id={id}", b.Url.PathAndQuery);
            Assert.True(Db.Scalar<bool>(@"SELECT ""Published"" AND ""MarkAsNew"" AND ""Price"" = 250.5 AND ""StockQuantity"" = 12 AND ""BrandID"" = @p1
                AND ""AvailableStartDateTimeUtc"" = '2024-01-15' AND ""DisplayOrder"" = 3 FROM ""Product"" WHERE ""Id"" = @p0", id, brand));
            Assert.Equal(1, Count("Product_Category_Mapping", @"""ProductId"" = @p0 AND ""CategoryId"" = @p1", id, cat));
            Assert.Equal("SKU-" + name, b.Doc.QuerySelector("[name$='TxtSku']").GetAttribute("value"));
            // FileUpload1, the gallery picture input, appears only once the product exists.
            Assert.NotNull(b.Doc.QuerySelector("[name$='FileUpload1']"));
            string file = b.Doc.QuerySelector("a[id$='HL_DownloadFile']").GetAttribute("href");
            Assert.EndsWith("_TxtSku.pdf", file);
            // A new browser with no login fetches the file, so the download is served publicly and
            // must return the uploaded bytes.
            Assert.Equal(new byte[] { 1, 2, 3 }, (await new Browser().Get(file)).Bytes);

            // A null ListCategories drops the category selection from the post, so saving must
            // delete the mapping. BtnSubmit returns to the list rather than to the edit page.
            await b.Submit("BtnSubmit", V("TxtName", name + "X", "TxtPrice", "99", "ListCategories", null));
            Assert.EndsWith(M + "Products/ProductList", b.Url.AbsolutePath);
            Assert.True(HasRow(b, name + "X"));
            Assert.Equal(99m, Db.Scalar<decimal>(@"SELECT ""Price"" FROM ""Product"" WHERE ""Id"" = @p0", id));
            Assert.Equal(0, Count("Product_Category_Mapping", @"""ProductId"" = @p0", id));
            // A fresh browser's sitemap must list the published product's details page.
            Assert.Contains($"/Language/En/ProductDetails/{id}/", (await new Browser().Get("/sitemap.xml")).Html);

            // Delete is posted from the edit page and also returns to the list.
            await b.Get($"{M}Products/ProductAddEdit?id={id}");
            await b.Submit("Btn_Delete");
            Assert.EndsWith(M + "Products/ProductList", b.Url.AbsolutePath);
            Assert.Equal(0, Count("Product", @"""Id"" = @p0", id));
        }

        [Fact]
        public async Task An_unknown_product_or_none_goes_back_to_the_product_list()
        {
            var b = await AdminShellTests.LogIn();
            // An id with no product, and a related-products page with no id, both send the user to
            // the product list.
            await b.Get(M + "Products/ProductAddEdit?id=999999");
            Assert.EndsWith(M + "Products/ProductList", b.Url.AbsolutePath);
            await b.Get(M + "ProductRelatedProduct/ProductRelatedProducts");
            Assert.EndsWith(M + "Products/ProductList", b.Url.AbsolutePath);
        }

        [Fact]
        public async Task A_percentage_discount_lowers_the_price_and_keeps_the_old_one()
        {
            int id = Product(Db.Unique("Disc"), Brand(Db.Unique("DiscB")), 200);
            var b = await AdminShellTests.LogIn();
            await b.Get($"{M}Products/ProductAddEdit?id={id}");
            // Ten percent off 200 is 180. The price shows 180, the old price keeps 200, and the
            // percentage is stored too.
            await b.Submit("Btn_Discount", V("TxtDiscountPercentage", "10"));
            Assert.Equal("180", b.Doc.QuerySelector("[name$='TxtPrice']").GetAttribute("value"));
            Assert.Equal("200", b.Doc.QuerySelector("[name$='TxtOldPrice']").GetAttribute("value"));
            Assert.True(Db.Scalar<bool>(@"SELECT ""Price"" = 180 AND ""OldPrice"" = 200 AND ""DiscountPercentage"" = 10 FROM ""Product"" WHERE ""Id"" = @p0", id));
        }

        [Fact]
        public async Task Gallery_pictures_are_resized_stored_shown_edited_and_deleted_and_package_pictures_keep_their_size()
        {
            int id = Product(Db.Unique("Pic"), Brand(Db.Unique("PicB")));
            var b = await AdminShellTests.LogIn();
            await b.Get($"{M}Products/ProductAddEdit?id={id}");
            // A gallery picture gets photo type 1, and its file is expected under
            // /Files/Products/{id}/ with a photo_ name and the upload's extension, resized to 800
            // pixels wide.
            await b.Submit("BtnSavePicture", V("TxtPictureTitle", "Front", "TxtPictureOrder", "2"), "", ("FileUpload1", "front.png", Png));
            string url = Db.Scalar<string>(@"SELECT ""PhotoURL"" FROM ""ProductPicture"" WHERE ""ProductID"" = @p0 AND ""PhotoTypeID"" = 1 AND ""PhotoTitle"" = 'Front' AND ""PhotoOrderBy"" = 2", id);
            Assert.Matches($"^/Files/Products/{id}/photo_.+\\.png$", url);
            Assert.NotNull(b.Doc.QuerySelector($"img[src='{url}']"));
            Assert.Equal(800, PngWidth((await new Browser().Get(url)).Bytes));

            // Edit loads the picture into the form. Saving without a new file only renames it, so
            // the stored URL must stay the same.
            await Row(b, "Front", "BtnEdit");
            Assert.Equal("Front", b.Doc.QuerySelector("[name$='TxtPictureTitle']").GetAttribute("value"));
            await b.Submit("BtnSavePicture", V("TxtPictureTitle", "Back"));
            Assert.Equal(1, Count("ProductPicture", @"""ProductID"" = @p0 AND ""PhotoTitle"" = 'Back' AND ""PhotoURL"" = @p1", id, url));

            // A package picture gets photo type 2, takes the home flag and is expected to keep the
            // width of the uploaded image.
            await b.Submit("BtnSavePicturePakage", V("TxtPictureTitle2", "Box", "CH_PictureShowInHome", "on"), "", ("FileUpload2", "box.png", Png));
            string box = Db.Scalar<string>(@"SELECT ""PhotoURL"" FROM ""ProductPicture"" WHERE ""ProductID"" = @p0 AND ""PhotoTypeID"" = 2 AND ""ShowInHome"" AND ""PhotoTitle"" = 'Box'", id);
            Assert.Equal(1, PngWidth((await new Browser().Get(box)).Bytes));

            // RadAsyncUpload1 is a file input named by its unique id. On postback, its OnLoad
            // raises FileUploaded for each non-empty file posted under that name, which adds the
            // third picture.
            await b.Submit("BtnUpload", null, "", ("RadAsyncUpload1", "bulk.png", Png));
            Assert.Equal(3, Count("ProductPicture", @"""ProductID"" = @p0", id));

            // Deleting a picture removes its row and its file, which then answers 404.
            await Row(b, "Back", "BtnDel");
            Assert.False(HasRow(b, "Back"));
            Assert.Equal(0, Count("ProductPicture", @"""PhotoURL"" = @p0", url));
            Assert.Equal(System.Net.HttpStatusCode.NotFound, (await new Browser().Get(url)).Status);
        }

        [Fact]
        public async Task Specification_options_and_custom_values_are_mapped_to_a_product_and_removed()
        {
            string tag = Db.Unique("Spec");
            int id = Product(tag, Brand(tag + "B"));
            // Two specification attributes: one with an option for the option mapping, and one
            // without options for the custom value.
            int spec = Db.Scalar<int>(@"INSERT INTO ""SpecificationAttribute"" (""DisplayOrder"") VALUES (1) RETURNING ""Id""");
            int text = Db.Scalar<int>(@"INSERT INTO ""SpecificationAttribute"" (""DisplayOrder"") VALUES (1) RETURNING ""Id""");
            Db.Exec(@"INSERT INTO ""SpecificationAttributeLanguage"" VALUES (@p0, 2, @p2), (@p1, 2, @p3)", spec, text, tag + "Material", tag + "Note");
            int option = Db.Scalar<int>(@"INSERT INTO ""SpecificationAttributeOption"" (""SpecificationAttributeId"", ""Name"", ""DisplayOrder"") VALUES (@p0, 'Cotton', 1) RETURNING ""Id""", spec);
            var b = await AdminShellTests.LogIn();
            await b.Get($"{M}Products/ProductAddEdit?id={id}");
            // Choosing the attribute posts back so its options are loaded before the mapping is
            // saved.
            await b.Submit("DdlSpecificationAttributes", V("DdlSpecificationAttributes", spec.ToString()));
            await b.Submit("BtnSaveSpecification", V("DdlSpecificationOptions", option.ToString(), "TxtSpecificationDisplayOrder", "1"));
            // An option mapping is stored with attribute type 0.
            Assert.Equal(1, Count("Product_SpecificationAttribute_Mapping", @"""ProductId"" = @p0 AND ""SpecificationID"" = @p1 AND ""SpecificationAttributeOptionId"" = @p2 AND ""AttributeTypeId"" = 0", id, spec, option));
            Assert.Contains("Cotton", b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(tag + "Material")).TextContent);
            // Once mapped, the attribute is no longer offered in the attribute list.
            Assert.DoesNotContain(b.Doc.QuerySelectorAll("[name$='DdlSpecificationAttributes'] option"), o => o.GetAttribute("value") == spec.ToString());

            // The type list posts back with the second attribute chosen in the same post. With
            // type 10 the text value is stored and the option stays null.
            await b.Submit("DdlSpecificationType", V("DdlSpecificationAttributes", text.ToString(), "DdlSpecificationType", "10"));
            await b.Submit("BtnSaveSpecification", V("TxtSpecificationValue", "Hand wash"));
            Assert.Equal(1, Count("Product_SpecificationAttribute_Mapping", @"""ProductId"" = @p0 AND ""SpecificationID"" = @p1 AND ""SpecificationAttributeOptionId"" IS NULL AND ""CustomValue"" = 'Hand wash'", id, text));

            // The row is found by the Material name, and deleting it removes that mapping.
            await Row(b, tag + "Material", "BtnDel");
            Assert.False(HasRow(b, tag + "Material"));
            Assert.Equal(0, Count("Product_SpecificationAttribute_Mapping", @"""SpecificationID"" = @p0", spec));
        }

        /// <summary>
        /// Inserts an active product attribute with its language-2 name and returns
        /// ProductAttributeID, like Brand and Category.
        /// </summary>
        static int Attribute(string name) => Db.Scalar<int>(@"WITH a AS (INSERT INTO ""ProductAttribute"" (""isActive"", ""DateCreated"", ""DateModified"") VALUES (true, now(), now()) RETURNING ""Id"")
            INSERT INTO ""ProductAttributeLanguage"" SELECT ""Id"", 2, @p0, '' FROM a RETURNING ""ProductAttributeID""", name);

        [Fact]
        public async Task Product_attributes_are_mapped_edited_and_removed_and_link_to_their_values()
        {
            string tag = Db.Unique("Attr");
            int id = Product(tag, Brand(tag + "B")), attr = Attribute(tag + "Size");
            var b = await AdminShellTests.LogIn();
            await b.Get($"{M}Products/ProductAddEdit?id={id}");
            // Control type 6 and a text prompt are saved with the mapping. Its grid row links to
            // the values popup by the mapping id.
            await b.Submit("BtnSaveAttribute", V("DdlAttributes", attr.ToString(), "DdlControlType", "6", "TxtAttributeTextPrompt", "Pick a size", "TxtattributeDisplayOrder", "1"));
            int map = Db.Scalar<int>(@"SELECT ""Id"" FROM ""Product_ProductAttribute_Mapping"" WHERE ""ProductId"" = @p0 AND ""ProductAttributeId"" = @p1 AND ""AttributeControlTypeId"" = 6 AND ""TextPrompt"" = 'Pick a size'", id, attr);
            Assert.NotNull(b.Doc.QuerySelector($"a[href='PopupProductAttributeValues.aspx?id={map}']"));

            await Row(b, tag + "Size", "BtnEdit");
            Assert.Equal("Pick a size", b.Doc.QuerySelector("[name$='TxtAttributeTextPrompt']").GetAttribute("value"));
            // After Edit only the changed fields are posted, and the mapping keeps its id with
            // control type 1.
            await b.Submit("BtnSaveAttribute", V("DdlControlType", "1", "TxtAttributeTextPrompt", "Size?"));
            Assert.Equal(1, Count("Product_ProductAttribute_Mapping", @"""Id"" = @p0 AND ""AttributeControlTypeId"" = 1 AND ""TextPrompt"" = 'Size?'", map));

            // A second logged-in browser opens the popup so b stays on the product page for the
            // delete below. With control type 1 the popup has no colour field.
            var popup = await (await AdminShellTests.LogIn()).Get($"{M}Products/PopupProductAttributeValues.aspx?id={map}");
            Assert.Null(popup.Doc.QuerySelector("[name$='TxtColor']"));

            await Row(b, tag + "Size", "BtnDel");
            Assert.Equal(0, Count("Product_ProductAttribute_Mapping", @"""Id"" = @p0", map));
            // Removing the mapping makes the attribute selectable again.
            Assert.Contains(b.Doc.QuerySelectorAll("[name$='DdlAttributes'] option"), o => o.GetAttribute("value") == attr.ToString());
        }

        [Fact]
        public async Task Attribute_values_are_added_with_their_colour_edited_and_deleted_in_the_popup()
        {
            string tag = Db.Unique("Val");
            int id = Product(tag, Brand(tag + "B"));
            // The mapping is inserted directly with control type 5, for which the popup offers
            // TxtColor.
            int map = Db.Scalar<int>(@"INSERT INTO ""Product_ProductAttribute_Mapping"" (""ProductId"", ""ProductAttributeId"", ""TextPrompt"", ""AttributeControlTypeId"", ""DisplayOrder"")
                VALUES (@p0, @p1, '', 5, 1) RETURNING ""Id""", id, Attribute(tag + "Colour"));
            var b = await AdminShellTests.LogIn();
            await b.Get($"{M}Products/PopupProductAttributeValues?id={map}");
            // With no values yet, the display order field starts at 1.
            Assert.Equal("1", b.Doc.QuerySelector("[name$='TxtattributeDisplayOrder']").GetAttribute("value"));
            await b.Submit("BtnSaveAttribute", V("TxtValueName", "Red", "TxtColor", "#ff0000"));
            Assert.Equal(1, Count("ProductAttributeValue", @"""ProductAttributeMappingId"" = @p0 AND ""Name"" = 'Red' AND ""ColorSquaresRgb"" = '#ff0000' AND ""DisplayOrder"" = 1", map));
            Assert.True(HasRow(b, "Red"));

            // Edit and save rename the same value rather than adding one, so after the delete no
            // value is left for the mapping.
            await Row(b, "Red", "BtnEdit");
            await b.Submit("BtnSaveAttribute", V("TxtValueName", "Dark red"));
            Assert.Equal(1, Count("ProductAttributeValue", @"""ProductAttributeMappingId"" = @p0 AND ""Name"" = 'Dark red'", map));

            await Row(b, "Dark red", "BtnDel");
            Assert.False(HasRow(b, "Dark red"));
            Assert.Equal(0, Count("ProductAttributeValue", @"""ProductAttributeMappingId"" = @p0", map));
        }

        [Fact]
        public async Task Related_products_are_linked_and_unlinked()
        {
            string tag = Db.Unique("Rel");
            int brand = Brand(tag + "B"), main = Product(tag + "Main", brand), other = Product(tag + "Other", brand), cat = Category(tag + "C");
            var b = await AdminShellTests.LogIn();
            await b.Get($"{M}ProductRelatedProduct/ProductRelatedProducts?id={main}");
            // The category filter lists the seeded category by id and name.
            Assert.Contains(b.Doc.QuerySelectorAll("select[name$='ddlCategory'] option"), o => o.GetAttribute("value") == cat.ToString() && o.TextContent.Contains(tag + "C"));
            // The product being edited is not offered as its own related product.
            Assert.False(HasRow(b, tag + "Main"));
            // Selecting stores the pair with the edited product first and moves the product from
            // table.products to table.related.
            await Row(b, tag + "Other", "BtnSelect");
            Assert.Equal(1, Count("RelatedProduct", @"""ProductId1"" = @p0 AND ""ProductId2"" = @p1", main, other));
            Assert.Contains(tag + "Other", b.Text("table.related"));
            Assert.DoesNotContain(tag + "Other", b.Text("table.products"));

            // Unlinking deletes the pair and offers the product again.
            await Row(b, tag + "Other", "BtnDel");
            Assert.Equal(0, Count("RelatedProduct", @"""ProductId1"" = @p0", main));
            Assert.Contains(tag + "Other", b.Text("table.products"));
        }

        [Fact]
        public async Task The_category_tree_shows_children_toggles_flags_saves_the_order_and_deletes()
        {
            string tag = Db.Unique("Tree");
            int root = Category(tag + "Root"), child = Category(tag + "Child", root);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Categories/CategoryList");
            // A child is listed below its parent with a __ prefix before its name.
            Assert.Contains("__ " + tag + "Child", b.Html);

            // Each toggle flips one flag. The seeded root starts published, off the top menu and
            // off home, so afterwards it is unpublished and on both.
            await Row(b, tag + "Root", "BtnPublish");
            await Row(b, tag + "Root", "BtnTopMenu");
            await Row(b, tag + "Root", "BtnHome");
            Assert.True(Db.Scalar<bool>(@"SELECT NOT ""Published"" AND ""IncludeInTopMenu"" AND ""ShowOnHomePage"" FROM ""Category"" WHERE ""Id"" = @p0", root));

            // The order box of the child's row is posted under its full name, which Name matches
            // exactly.
            var order = b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(tag + "Child")).QuerySelector("input[name$='TxtOrderBy']").GetAttribute("name");
            await b.Submit("Btn_SaveOrder", V(order, "7"));
            Assert.Contains("Pages Order saved", b.Html);
            Assert.Equal(7, Db.Scalar<int>(@"SELECT ""DisplayOrder"" FROM ""Category"" WHERE ""Id"" = @p0", child));

            // Deleting removes both the category and its language rows.
            await Row(b, tag + "Child", "BtnDel");
            Assert.False(HasRow(b, tag + "Child"));
            Assert.Equal(0, Count("Category", @"""Id"" = @p0", child) + Count("CategoryLanguage", @"""CategoryID"" = @p0", child));
        }

        [Fact]
        public async Task A_category_is_created_with_its_images_edited_under_a_parent_and_deleted()
        {
            string name = Db.Unique("Cat");
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "Categories/CategoryAddEdit");
            // The category is saved with a main image and a banner, expected resized to 800 and
            // 570 pixels wide.
            await b.Submit("BtnSubmit", V("TxtCategoryName", name, "TxtCategoryDesc", "Desc", "TxtMetaDescription", "MD", "TxtMetaKeywords", "MK",
                "CH_ShowOnHomePage", "on", "TxtDisplayOrder", "4"), "", ("FileUpload1", "main.png", Png), ("FileUpload_Banner", "banner.png", Png));
            Assert.EndsWith(M + "Categories/CategoryList", b.Url.AbsolutePath);
            Assert.True(HasRow(b, name));
            int id = Db.Scalar<int>(@"SELECT ""CategoryID"" FROM ""CategoryLanguage"" WHERE ""CategoryName"" = @p0 AND ""CategoryDescription"" = 'Desc'", name);
            // Saved without a parent, the category gets ParentCategoryId 0. The image columns hold
            // file names, which the page joins to the id folder in its img src.
            string main = Db.Scalar<string>(@"SELECT ""MainImage"" FROM ""Category"" WHERE ""Id"" = @p0 AND ""ShowOnHomePage"" AND ""DisplayOrder"" = 4 AND ""ParentCategoryId"" = 0", id);
            string banner = Db.Scalar<string>(@"SELECT ""BannerImage"" FROM ""Category"" WHERE ""Id"" = @p0", id);

            await b.Get($"{M}Categories/CategoryAddEdit?id={id}");
            Assert.Equal(name, b.Doc.QuerySelector("[name$='TxtCategoryName']").GetAttribute("value"));
            // a category's images lie in a folder of their own, not in the folder of the product with the same id
            string mainSrc = b.Doc.QuerySelector($"img[src$='/{id}/{main}']").GetAttribute("src"), bannerSrc = b.Doc.QuerySelector($"img[src$='/{id}/{banner}']").GetAttribute("src");
            Assert.StartsWith("/Files/Categories/", mainSrc);
            Assert.StartsWith("/Files/Categories/", bannerSrc);
            Assert.Equal(800, PngWidth((await new Browser().Get(mainSrc)).Bytes));
            Assert.Equal(570, PngWidth((await new Browser().Get(bannerSrc)).Bytes));
            // BtnImgDel clears the main image column and deletes its file.
            await b.Submit("BtnImgDel");
            Assert.Equal("", Db.Scalar<string>(@"SELECT ""MainImage"" FROM ""Category"" WHERE ""Id"" = @p0", id));
            Assert.Equal(System.Net.HttpStatusCode.NotFound, (await new Browser().Get(mainSrc)).Status);

            await b.Get(M + "Categories/CategoryAddEdit");
            // A second category is created with the first one as its parent.
            await b.Submit("BtnSubmit", V("TxtCategoryName", name + "Sub", "DdlParentCategory", id.ToString()));
            int sub = Db.Scalar<int>(@"SELECT ""CategoryID"" FROM ""CategoryLanguage"" WHERE ""CategoryName"" = @p0", name + "Sub");
            Assert.Equal(id, Db.Scalar<int>(@"SELECT ""ParentCategoryId"" FROM ""Category"" WHERE ""Id"" = @p0", sub));

            // Renaming from the edit page updates the language row. Delete is then posted from a
            // freshly loaded edit page.
            await b.Get($"{M}Categories/CategoryAddEdit?id={sub}");
            await b.Submit("BtnSubmit", V("TxtCategoryName", name + "Renamed"));
            Assert.Equal(name + "Renamed", Db.Scalar<string>(@"SELECT ""CategoryName"" FROM ""CategoryLanguage"" WHERE ""CategoryID"" = @p0", sub));
            await b.Get($"{M}Categories/CategoryAddEdit?id={sub}");
            await b.Submit("Btn_Delete");
            Assert.Equal(0, Count("Category", @"""Id"" = @p0", sub));
        }

        [Fact]
        public async Task A_system_category_cannot_be_deleted()
        {
            int id = Category(Db.Unique("Sys"));
            Db.Exec(@"UPDATE ""Category"" SET ""IsSystemCategory"" = true WHERE ""Id"" = @p0", id);
            var b = await AdminShellTests.LogIn();
            await b.Get($"{M}Categories/CategoryAddEdit?id={id}");
            // A system category's edit page renders no delete button at all.
            Assert.Null(b.Doc.QuerySelector("[id$='Btn_Delete']"));
        }

        [Fact]
        public async Task The_brand_list_toggles_flags_saves_the_order_and_deletes()
        {
            string name = Db.Unique("BrL");
            int id = Brand(name);
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "BrandsProduct/BrandList");
            Assert.Contains(name + "@brand.test", b.Html);
            // The seeded brand is active and off home, so Active then Home leave it inactive and
            // on home.
            await Row(b, name, "BtnActive");
            await Row(b, name, "BtnHome");
            Assert.True(Db.Scalar<bool>(@"SELECT NOT ""Active"" AND ""ShowOnHome"" FROM ""Brand"" WHERE ""Id"" = @p0", id));

            // The order box of the brand's row is posted under its full name.
            var order = b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(name)).QuerySelector("input[name$='TxtOrderBy']").GetAttribute("name");
            await b.Submit("Btn_SaveOrder", V(order, "9"));
            Assert.Contains("Pages Order saved", b.Html);
            Assert.Equal(9, Db.Scalar<int>(@"SELECT ""DisplayOrder"" FROM ""Brand"" WHERE ""Id"" = @p0", id));

            await Row(b, name, "BtnDel");
            Assert.False(HasRow(b, name));
            Assert.Equal(0, Count("Brand", @"""Id"" = @p0", id));
        }

        [Fact]
        public async Task A_brand_is_created_with_its_logo_edited_and_deleted()
        {
            string name = Db.Unique("Brand");
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "BrandsProduct/BrandAddEdit");
            // The logo is expected resized to 500 pixels wide, with its URL stored in
            // LogoImageURL.
            await b.Submit("BtnSubmit", V("TxtBrandName", name, "TxtBrandEmail", "sales@" + name + ".test", "TxtBrandDesc", "Desc", "TxtDisplayOrder", "2"), "", ("FileUpload1", "logo.png", Png));
            Assert.EndsWith(M + "BrandsProduct/BrandList", b.Url.AbsolutePath);
            Assert.True(HasRow(b, name));
            int id = Db.Scalar<int>(@"SELECT ""BrandID"" FROM ""BrandLanguage"" WHERE ""BrandName"" = @p0 AND ""Email"" = @p1", name, "sales@" + name + ".test");
            string logo = Db.Scalar<string>(@"SELECT ""LogoImageURL"" FROM ""Brand"" WHERE ""Id"" = @p0 AND ""Active"" AND ""DisplayOrder"" = 2", id);
            Assert.Equal(500, PngWidth((await new Browser().Get(logo)).Bytes));

            await b.Get($"{M}BrandsProduct/BrandAddEdit?id={id}");
            Assert.NotNull(b.Doc.QuerySelector($"img[src='{logo}']"));
            // The rename is posted together with image bytes under a .pdf file name.
            await b.Submit("BtnSubmit", V("TxtBrandName", name + "X"), "", ("FileUpload1", "logo.pdf", Png));
            Assert.Equal(name + "X", Db.Scalar<string>(@"SELECT ""BrandName"" FROM ""BrandLanguage"" WHERE ""BrandID"" = @p0", id));
            Assert.Equal(logo, Db.Scalar<string>(@"SELECT ""LogoImageURL"" FROM ""Brand"" WHERE ""Id"" = @p0", id)); // a file that is not an image is not stored

            await b.Get($"{M}BrandsProduct/BrandAddEdit?id={id}");
            // Deleting from the edit page returns to the brand list.
            await b.Submit("Btn_Delete");
            Assert.EndsWith(M + "BrandsProduct/BrandList", b.Url.AbsolutePath);
            Assert.Equal(0, Count("Brand", @"""Id"" = @p0", id));
        }

        [Fact]
        public async Task A_product_attribute_is_created_listed_renamed_and_deleted()
        {
            string name = Db.Unique("PA");
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "AttributesOfProduct/ProductAttributeAddEdit");
            // A new product attribute is saved as active.
            await b.Submit("BtnSubmit", V("TxtAttributeName", name, "TxtAttributeDesc", "Desc"));
            Assert.EndsWith(M + "AttributesOfProduct/ProductAttributeList", b.Url.AbsolutePath);
            Assert.True(HasRow(b, name));
            int id = Db.Scalar<int>(@"SELECT ""ProductAttributeID"" FROM ""ProductAttributeLanguage"" WHERE ""ProductAttributeName"" = @p0", name);
            Assert.True(Db.Scalar<bool>(@"SELECT ""isActive"" FROM ""ProductAttribute"" WHERE ""Id"" = @p0", id));

            await b.Get($"{M}AttributesOfProduct/ProductAttributeAddEdit?id={id}");
            // The description is shown in a textarea, so it is read by its text.
            Assert.Equal("Desc", b.Text("textarea[name$='TxtAttributeDesc']"));
            // Dropping CH_Active from the post unchecks it, so the attribute is saved as inactive.
            await b.Submit("BtnSubmit", V("TxtAttributeName", name + "X", "CH_Active", null));
            Assert.True(HasRow(b, name + "X"));
            Assert.False(Db.Scalar<bool>(@"SELECT ""isActive"" FROM ""ProductAttribute"" WHERE ""Id"" = @p0", id));

            await b.Get($"{M}AttributesOfProduct/ProductAttributeAddEdit?id={id}");
            await b.Submit("Btn_Delete");
            // HasRow on the old name also matches the renamed row, so false means the renamed
            // attribute is gone too.
            Assert.False(HasRow(b, name));
            Assert.Equal(0, Count("ProductAttribute", @"""Id"" = @p0", id));
        }

        [Fact]
        public async Task A_specification_attribute_is_created_with_options_renamed_and_deleted()
        {
            string name = Db.Unique("SA");
            var b = await AdminShellTests.LogIn();
            await b.Get(M + "SpecificationList/SpecificationAttributeAddEdit");
            Assert.Contains("Save the attribute first to add options.", b.Html);
            // Save and continue reopens the page with the new id so options can be added.
            await b.Submit("Btn_SaveContinue", V("TxtAttributeSpecificationName", name, "TxtDisplayOrder", "5"));
            int id = Db.Scalar<int>(@"SELECT ""SpecificationAttributeID"" FROM ""SpecificationAttributeLanguage"" WHERE ""SpecificationName"" = @p0", name);
            Assert.Equal($"{M}SpecificationList/SpecificationAttributeAddEdit?id={id}", b.Url.PathAndQuery);

            await b.Submit("BtnSaveOption", V("TxtOptionTitle", "Steel", "TxtOptionDisplayOrder", "1"));
            Assert.True(HasRow(b, "Steel"));
            // Edit and save change the same option, so there is one Iron row, and deleting it
            // leaves none.
            await Row(b, "Steel", "BtnEdit");
            await b.Submit("BtnSaveOption", V("TxtOptionTitle", "Iron", "TxtOptionDisplayOrder", "2"));
            Assert.Equal(1, Count("SpecificationAttributeOption", @"""SpecificationAttributeId"" = @p0 AND ""Name"" = 'Iron' AND ""DisplayOrder"" = 2", id));
            await Row(b, "Iron", "BtnDel");
            Assert.Equal(0, Count("SpecificationAttributeOption", @"""SpecificationAttributeId"" = @p0", id));

            // Saving the attribute returns to the list with its new name and display order.
            await b.Submit("BtnSubmit", V("TxtAttributeSpecificationName", name + "X", "TxtDisplayOrder", "6"));
            Assert.EndsWith(M + "SpecificationList/SpecificationAttributeList", b.Url.AbsolutePath);
            // Rows containing the name include the renamed one, so exactly one row shows that save
            // and continue followed by save made no second attribute.
            Assert.Single(b.Doc.QuerySelectorAll("tr"), r => r.TextContent.Contains(name));
            Assert.Contains(name + "X", b.Html);
            Assert.Equal(6, Db.Scalar<int>(@"SELECT ""DisplayOrder"" FROM ""SpecificationAttribute"" WHERE ""Id"" = @p0", id));

            await b.Get($"{M}SpecificationList/SpecificationAttributeAddEdit?id={id}");
            Assert.Equal(name + "X", b.Doc.QuerySelector("[name$='TxtAttributeSpecificationName']").GetAttribute("value"));
            await b.Submit("Btn_Delete");
            Assert.Equal(0, Count("SpecificationAttribute", @"""Id"" = @p0", id));
        }

        [Fact]
        public async Task A_specification_attribute_shows_the_name_of_each_language_and_is_deleted_with_its_names_options_and_product_uses()
        {
            string name = Db.Unique("SL");
            int lang = Db.Scalar<int>(@"INSERT INTO ""Language"" (""Name"", ""Published"") VALUES (@p0, false) RETURNING ""LangUID""", name);
            int id = Db.Scalar<int>(@"INSERT INTO ""SpecificationAttribute"" (""DisplayOrder"") VALUES (1) RETURNING ""Id""");
            // The attribute gets a name in the added language and one in language 2. The edit page
            // is expected to show the language-2 name.
            Db.Exec(@"INSERT INTO ""SpecificationAttributeLanguage"" VALUES (@p0, @p1, @p2 || '-fr'), (@p0, 2, @p2)", id, lang, name);
            int option = Db.Scalar<int>(@"INSERT INTO ""SpecificationAttributeOption"" (""SpecificationAttributeId"", ""Name"", ""DisplayOrder"") VALUES (@p0, 'Steel', 1) RETURNING ""Id""", id);
            // A product mapping to the option gives the delete a product use to remove as well.
            Db.Exec(@"INSERT INTO ""Product_SpecificationAttribute_Mapping"" (""ProductId"", ""SpecificationID"", ""SpecificationAttributeOptionId"", ""AttributeTypeId"", ""AllowFiltering"", ""ShowOnProductPage"", ""DisplayOrder"")
                VALUES (@p0, @p1, @p2, 0, false, true, 1)", Product(name, Brand(name + "B")), id, option);
            var b = await AdminShellTests.LogIn();
            await b.Get($"{M}SpecificationList/SpecificationAttributeAddEdit?id={id}");
            Assert.Equal(name, b.Doc.QuerySelector("[name$='TxtAttributeSpecificationName']").GetAttribute("value"));

            await b.Submit("Btn_Delete");
            Assert.EndsWith(M + "SpecificationList/SpecificationAttributeList", b.Url.AbsolutePath);
            // Deleting must remove the names in both languages, the options and the product
            // mappings.
            Assert.Equal(0, Count("SpecificationAttributeLanguage", @"""SpecificationAttributeID"" = @p0", id) + Count("SpecificationAttributeOption", @"""SpecificationAttributeId"" = @p0", id)
                + Count("Product_SpecificationAttribute_Mapping", @"""SpecificationID"" = @p0", id));
            // The added language is removed once the checks above have passed.
            Db.Exec(@"DELETE FROM ""Language"" WHERE ""LangUID"" = @p0", lang);
        }
    }
}
