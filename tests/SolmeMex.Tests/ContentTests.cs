/*
 * Drives the shop's back office for blog posts, blog categories, post photos and videos, social
 * media links, home slides, languages and CMS pages through a logged-in `Browser`, and checks both
 * the pages and the database rows. Each test seeds its own rows through the static insert helpers
 * (`Category`, `Blog`, `Photo`, `Video`, `Page`) or raw `Db` calls, using names from `Db.Unique`.
 * It then drives list and edit pages with `Submit`, `Click` and `InRow`, and reads results back
 * with `Row` or `Db.Scalar`. Row checks join several columns with PostgreSQL `concat_ws('|', …)`,
 * which prints booleans as t/f and skips NULL columns, so one string pins a whole row. Uploaded
 * files are fetched again by a separate anonymous `Browser` to show they are served.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace SolmeMex.Tests
{
    /// <summary>Back office content: blog, blog categories, photos, videos, social media, home slides, languages, CMS pages.</summary>
    public class ContentTests
    {
        /// <summary>
        /// Fixed bytes used as the content of every accepted upload. Tests download the stored file
        /// and compare it byte for byte with this array, so any change the server makes to an
        /// upload fails those checks.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
        const string Blogs = "/Admins/Modules/BlogSection/";

        /// <summary>
        /// Each call gets a fresh admin session from `AdminShellTests.LogIn`, so tests share no
        /// browser state.
        /// </summary>
        static Task<Browser> Admin() => AdminShellTests.LogIn();

        /// <summary>
        /// Turns alternating key/value arguments into a dictionary of form fields.
        /// `Form("a","1","b","2")` gives `Range(0,2)` and `{a:"1", b:"2"}`. An odd trailing key is
        /// dropped, a repeated key makes `ToDictionary` throw, and a null value is allowed (used
        /// for TxtPageName in the CMS edit test).
        /// </summary>
        static Dictionary<string, string> Form(params string[] pairs) =>
            Enumerable.Range(0, pairs.Length / 2).ToDictionary(i => pairs[2 * i], i => pairs[2 * i + 1]);

        /// <summary>The posted name of control <paramref name="id"/> in the table row that shows <paramref name="text"/>.</summary>
        static string InRow(Browser b, string text, string id)
        {
            // Takes the last matching row, so a later row whose text also contains `text` wins. If
            // no row matches, `Last` throws.
            var row = b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(text));
            // Grid controls post names that end in `$` plus the control id, so the suffix match
            // finds this row's own text box.
            var input = row.QuerySelector($"input[name$='${id}']");
            if (input != null) return input.GetAttribute("name");
            // Link buttons have no `name` but carry the id in their element id, either at the end
            // or followed by `_`. If neither exists, `GetAttribute` is called on null and throws.
            string href = row.QuerySelector($"a[id$='_{id}'], a[id*='_{id}_']").GetAttribute("href");
            // The href holds the postback target between single quotes. For
            // `javascript:__doPostBack('g$ctl02$LnkDelete','')` the split yields
            // `g$ctl02$LnkDelete` at index 1.
            return href.Split('\'')[1];
        }

        /// <summary>
        /// Posts back the row's control found by `InRow`, the same way a click on that row's link
        /// or button would.
        /// </summary>
        static async Task<Browser> Click(Browser b, string text, string id) => await b.Submit(InRow(b, text, id));

        /// <summary>
        /// Reads one text value. Tests expect null when no row matches, which is how the `State`
        /// checks detect a deleted row.
        /// </summary>
        static string Row(string sql, params object[] args) => Db.Scalar<string>(sql, args);

        static int Category(string name, int order = 0) => Db.Scalar<int>(@"INSERT INTO ""BlogCategory"" (""CategoryName"", ""HttpUrl"", ""DisplayOrder"", ""AddDate"", ""AddedBy"", ""ModifiedDate"", ""ModifiedBy"")
            VALUES (@p0, 'http://blog.test', @p1, now(), 1, now(), 1) RETURNING ""ID""", name, order);

        /// <summary>
        /// Seeds a published post in language 1 that is not shown on the home page and has empty
        /// image names. Returns `BlogUID`.
        /// </summary>
        static int Blog(string name, int category) => Db.Scalar<int>(@"INSERT INTO ""Blog"" (""name"", ""Brief"", ""CategoryID"", ""LangID"", ""CurrencyID"", ""isPublished"", ""ShowInHomePage"", ""image"", ""imageThumb"", ""UserID"", ""AddDate"", ""ModifiedDate"")
            VALUES (@p0, 'Brief', @p1, 1, 1, true, false, '', '', 1, now(), now()) RETURNING ""BlogUID""", name, category);

        /// <summary>
        /// Seeds a published photo at display order 0. The category is passed separately from the
        /// post, so a test can give a photo a category other than its post's.
        /// </summary>
        static int Photo(string name, int blog, int category) => Db.Scalar<int>(@"INSERT INTO ""BlogPhoto"" (""BlogID"", ""CategoryID"", ""Name"", ""Image"", ""isPublish"", ""DisplayInOrder"")
            VALUES (@p0, @p1, @p2, 'none.png', true, 0) RETURNING ""PhotoID""", blog, category, name);

        /// <summary>
        /// Seeds a visible video in language 1 that is not on the home page, with a fixed YouTube
        /// URL. Returns `VideoUID`.
        /// </summary>
        static int Video(string title, int blog, int category) => Db.Scalar<int>(@"INSERT INTO ""BlogVideo"" (""BlogID"", ""CategoryID"", ""Title"", ""Brief"", ""Embed"", ""IsVisible"", ""ShowInHome"", ""LangID"", ""update_date"")
            VALUES (@p0, @p1, @p2, 'Brief', 'https://www.youtube.com/watch?v=abc', true, false, 1, now()) RETURNING ""VideoUID""", blog, category, title);

        /// <summary>
        /// Seeds an unpublished, active CMS page in language 2 with display order 9. Title and menu
        /// title are built from the name with SQL `||`. A null `parent` leaves it at the top level.
        /// `A54` relies on the 9 and on the unpublished start.
        /// </summary>
        static int Page(string name, int menuNo, bool isMenu, int? parent = null) => Db.Scalar<int>(@"INSERT INTO ""WPM_Pages"" (""Wpm_ParentID"", ""LangID"", ""Wpm_PageName"", ""Wpm_PageTitle"", ""Wpm_PageTitleInMenu"", ""Wpm_Content"", ""Wpm_HttpURL"", ""Wpm_PageTarget"", ""Wpm_MenuNo"", ""Wpm_DisplayOrder"",
            ""Wpm_IsMenuItem"", ""Wpm_IsActive"", ""Wpm_Publish"", ""Wpm_EnableSub"", ""Wpm_EnableDelete"", ""Wpm_EnableEdit"", ""Wpm_EnableEditInfo"", ""Wpm_EnablePreview"", ""Wpm_EnableChangeTemplate"", ""AddedBy"", ""DateAdded"", ""ModifiedBy"", ""DateModified"")
            VALUES (@p0, 2, @p1, @p1 || ' title', @p1 || ' menu', '<p>Old text</p>', '', '_self', @p2, 9, @p3, true, false, true, true, true, true, true, false, 1, now(), 1, now()) RETURNING ""Wpm_PageUID""", parent, name, menuNo, isMenu);

        [Fact]
        public async Task A40_Blog_list_shows_the_posts_and_delete_removes_a_post_with_its_photos_and_videos()
        {
            // The post gets one photo and one video so the delete below can be checked against all
            // three tables.
            string name = Db.Unique("post");
            int cat = Category(Db.Unique("cat")), blog = Blog(name, cat);
            Photo("p", blog, cat); Video("v", blog, cat);
            var b = await Admin();
            await b.Get(Blogs + "BlogList");
            // The list links each post to its gallery by `BlogUID`.
            Assert.NotNull(b.Doc.QuerySelector($"a[href='BlogPhotoGallery.aspx?BlogID={blog}']"));
            await Click(b, name, "LnkDelete");
            Assert.DoesNotContain(name, b.Html);
            // Sums the post, photo and video counts for this post. Zero means the delete removed
            // the photo and video along with the post.
            Assert.Equal(0, Db.Scalar<int>(@"SELECT (SELECT count(*) FROM ""Blog"" WHERE ""BlogUID"" = @p0) + (SELECT count(*) FROM ""BlogPhoto"" WHERE ""BlogID"" = @p0) + (SELECT count(*) FROM ""BlogVideo"" WHERE ""BlogID"" = @p0)", blog));
        }

        [Fact]
        public async Task A41_A_blog_post_is_created_with_its_images_then_edited()
        {
            string cat = Db.Unique("cat"), name = Db.Unique("post");
            int catId = Category(cat);
            var b = await Admin();
            await b.Get(Blogs + "BlogAddEdit");
            Assert.Contains(cat, b.Text("select[name$=DdlCategoryType]"));
            // Creates the post with both images. No `DdlPublish` is sent, so `isPublished` below
            // comes from the form's default.
            await b.Submit("BtnSaveInfo", Form("DdlCategoryType", catId.ToString(), "TxtBlogName", name, "TxtBlogBrief", "Short", "TxtDescription", "Long text", "DdlShowInHomePage", "True"), "",
                ("FileUploadImg", "big.png", Png), ("FileUploadImgThumb", "small.png", Png));
            Assert.EndsWith("/BlogList.aspx", b.Url.AbsolutePath);
            Assert.Contains(name, b.Html);
            int id = Db.Scalar<int>(@"SELECT ""BlogUID"" FROM ""Blog"" WHERE ""name"" = @p0", name);
            // Stored image names are built from the new ID, for example `Blogs_42.png` and
            // `BlogsThumb_42.png` for post 42, whatever names the files had on upload.
            Assert.Equal($"Short|Long text|{catId}|1|t|t|Blogs_{id}.png|BlogsThumb_{id}.png|1",
                Row(@"SELECT concat_ws('|', ""Brief"", ""Details"", ""CategoryID"", ""LangID"", ""isPublished"", ""ShowInHomePage"", ""image"", ""imageThumb"", ""UserID"") FROM ""Blog"" WHERE ""BlogUID"" = @p0", id));
            // A fresh anonymous `Browser` fetches the thumbnail, so this also checks the file is
            // served without a login.
            Assert.Equal(Png, (await new Browser().Get($"/Files/Blogs/BlogsThumb_{id}.png")).Bytes);

            await b.Get(Blogs + "BlogAddEdit?BlogUID=" + id);
            Assert.Equal("Update Blog", b.Text("h1"));
            Assert.Equal(name, b.Fields()[b.Name("TxtBlogName")]);
            Assert.Equal(catId.ToString(), b.Fields()[b.Name("DdlCategoryType")]);
            // Only the name and publish state are posted and no file is sent. The check below
            // shows the stored image name is kept.
            await b.Submit("BtnSaveInfo", Form("TxtBlogName", name + "-2", "DdlPublish", "False"));
            Assert.Equal($"{name}-2|f|Blogs_{id}.png", Row(@"SELECT concat_ws('|', ""name"", ""isPublished"", ""image"") FROM ""Blog"" WHERE ""BlogUID"" = @p0", id));

            // files that are not images are not stored
            await b.Get(Blogs + "BlogAddEdit?BlogUID=" + id);
            // The .pdf carries the same bytes as an accepted png, yet the test expects it refused,
            // so acceptance goes by the file name. A null form posts only what the page already
            // holds.
            await b.Submit("BtnSaveInfo", null, "", ("FileUploadImg", "picture.pdf", Png), ("FileUploadImgThumb", "notes.txt", new byte[] { 65 }));
            Assert.Equal($"Blogs_{id}.png|BlogsThumb_{id}.png", Row(@"SELECT concat_ws('|', ""image"", ""imageThumb"") FROM ""Blog"" WHERE ""BlogUID"" = @p0", id));
        }

        [Fact]
        public async Task A42_Blog_categories_are_listed_ordered_and_deleted()
        {
            string first = Db.Unique("cat"), second = Db.Unique("cat");
            int a = Category(first, 1), c = Category(second, 2);
            var b = await Admin();
            await b.Get(Blogs + "BlogCategoriesList");
            Assert.Contains(second, b.Html);
            // Only one row's order box is posted. The save must still update that category and
            // show the confirmation text.
            await b.Submit("Btn_SaveOrder", new Dictionary<string, string> { [InRow(b, first, "TxtOrderBy")] = "7" });
            Assert.Contains("Pages Order saved", b.Html);
            Assert.Equal(7, Db.Scalar<int>(@"SELECT ""DisplayOrder"" FROM ""BlogCategory"" WHERE ""ID"" = @p0", a));
            // Category IDs `a` and `c` come from the seeding helper, so the checks read the rows
            // back by ID rather than by name.
            await Click(b, second, "LnkDelete");
            Assert.DoesNotContain(second, b.Html);
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""BlogCategory"" WHERE ""ID"" = @p0", c));
        }

        [Fact]
        public async Task A43_A_blog_category_is_created_with_an_image_then_edited()
        {
            string name = Db.Unique("cat");
            var b = await Admin();
            await b.Get(Blogs + "BlogCategoriesAddEdit");
            // No `ShowInHomePage` value is sent, yet the row below expects `t`, and the creating
            // user is recorded as 1.
            await b.Submit("BtnSaveInfo", Form("TxtCategoryName", name, "TxtHttpUrl", "http://news.test", "TxtDescription", "About news", "DdlPublish", "False"), "", ("FileUploadImg", "cat.png", Png));
            Assert.EndsWith("/BlogCategoriesList.aspx", b.Url.AbsolutePath);
            Assert.Contains(name, b.Html);
            int id = Db.Scalar<int>(@"SELECT ""ID"" FROM ""BlogCategory"" WHERE ""CategoryName"" = @p0", name);
            // On create the image name is `Categories_{id}.png`. After the edit below it is
            // expected as `Category_{id}.png`, with no `s`.
            Assert.Equal($"http://news.test|About news|f|t|Categories_{id}.png|1",
                Row(@"SELECT concat_ws('|', ""HttpUrl"", ""CategoryDescription"", ""isPublish"", ""ShowInHomePage"", ""ImagesFileName"", ""AddedBy"") FROM ""BlogCategory"" WHERE ""ID"" = @p0", id));

            await b.Get(Blogs + "BlogCategoriesAddEdit?CategoryUID=" + id);
            Assert.Equal("http://news.test", b.Fields()[b.Name("TxtHttpUrl")]);
            // Only the name and a new image are posted. `ModifiedBy` is expected to become 1.
            await b.Submit("BtnSaveInfo", Form("TxtCategoryName", name + "-2"), "", ("FileUploadImg", "new.png", Png));
            Assert.Equal($"{name}-2|Category_{id}.png|1", Row(@"SELECT concat_ws('|', ""CategoryName"", ""ImagesFileName"", ""ModifiedBy"") FROM ""BlogCategory"" WHERE ""ID"" = @p0", id));
            Assert.Equal(HttpStatusCode.OK, (await new Browser().Get($"/Files/Categories/Category_{id}.png")).Status);

            // files that are not images are not stored
            await b.Get(Blogs + "BlogCategoriesAddEdit?CategoryUID=" + id);
            await b.Submit("BtnSaveInfo", null, "", ("FileUploadImg", "picture.pdf", Png));
            Assert.Equal($"Category_{id}.png", Row(@"SELECT ""ImagesFileName"" FROM ""BlogCategory"" WHERE ""ID"" = @p0", id));
            await b.Get(Blogs + "BlogCategoriesAddEdit");
            // A new category whose only upload is a .txt file is still saved, but without an
            // image. `Row` then returns the NULL column as null.
            await b.Submit("BtnSaveInfo", Form("TxtCategoryName", name + "-3", "TxtHttpUrl", "http://news.test"), "", ("FileUploadImg", "notes.txt", new byte[] { 65 }));
            Assert.Null(Row(@"SELECT ""ImagesFileName"" FROM ""BlogCategory"" WHERE ""CategoryName"" = @p0", name + "-3"));
        }

        [Fact]
        public async Task A44_A_posts_photo_gallery_lists_its_photos_of_the_posts_category_orders_and_deletes_them()
        {
            int cat = Category(Db.Unique("cat")), blog = Blog(Db.Unique("post"), cat);
            string kept = Db.Unique("photo"), gone = Db.Unique("photo"), other = Db.Unique("photo");
            int keptId = Photo(kept, blog, cat), goneId = Photo(gone, blog, cat);
            // This photo belongs to the same post but another category (`cat + 1000` can never
            // equal `cat`). The gallery must leave it out, so the gallery filters by the post's
            // category as well as the post.
            Photo(other, blog, cat + 1000);
            var b = await Admin();
            await b.Get(Blogs + "BlogPhotoGallery?BlogID=" + blog);
            Assert.Contains(kept, b.Html);
            Assert.DoesNotContain(other, b.Html);
            // Changes only the kept photo's order. The deleted photo is removed afterwards, so the
            // order save must not depend on it.
            await b.Submit("Btn_SaveOrder", new Dictionary<string, string> { [InRow(b, kept, "TxtOrderBy")] = "5" });
            Assert.Equal(5, Db.Scalar<int>(@"SELECT ""DisplayInOrder"" FROM ""BlogPhoto"" WHERE ""PhotoID"" = @p0", keptId));
            await Click(b, gone, "LnkDelete");
            Assert.DoesNotContain(gone, b.Html);
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""BlogPhoto"" WHERE ""PhotoID"" = @p0", goneId));
        }

        [Fact]
        public async Task A45_A_photo_is_added_to_a_post_then_renamed_and_a_non_image_file_or_both_ids_are_refused()
        {
            int cat = Category(Db.Unique("cat")), blog = Blog(Db.Unique("post"), cat);
            string name = Db.Unique("photo"), doc = Db.Unique("photo");
            var b = await Admin();
            await b.Get(Blogs + "BlogPhotoGalleryAddEdit?BlogID=" + blog);
            // The new photo takes its category from the post, since no category is posted. After
            // saving, the page returns to the gallery with exactly `BlogID={blog}` as the query.
            await b.Submit("BtnSaveInfo", Form("TxtPhotoName", name, "TxtDescription", "Nice"), "", ("FileUploadImg", "photo.png", Png));
            Assert.Equal($"BlogID={blog}", b.Url.Query.TrimStart('?'));
            Assert.Contains(name, b.Html);
            int id = Db.Scalar<int>(@"SELECT ""PhotoID"" FROM ""BlogPhoto"" WHERE ""Name"" = @p0", name);
            Assert.Equal($"{cat}|Nice|t|Photo_{id}.png", Row(@"SELECT concat_ws('|', ""CategoryID"", ""Description"", ""isPublish"", ""Image"") FROM ""BlogPhoto"" WHERE ""PhotoID"" = @p0", id));
            // The stored file is named `Photo_{id}.png` from the new ID and is served under
            // /Files/BlogPhotos.
            Assert.Equal(Png, (await new Browser().Get($"/Files/BlogPhotos/Photo_{id}.png")).Bytes);

            await b.Get(Blogs + "BlogPhotoGalleryAddEdit?PhotoID=" + id);
            Assert.Equal(name, b.Fields()[b.Name("TxtPhotoName")]);
            // Editing without a file keeps `Photo_{id}.png`, and the page returns to the gallery.
            await b.Submit("BtnSaveInfo", Form("TxtPhotoName", name + "-2", "DdlPublish", "False"));
            Assert.EndsWith("/BlogPhotoGallery", b.Url.AbsolutePath);
            Assert.Equal($"{name}-2|f|Photo_{id}.png", Row(@"SELECT concat_ws('|', ""Name"", ""isPublish"", ""Image"") FROM ""BlogPhoto"" WHERE ""PhotoID"" = @p0", id));

            // With both `BlogID` and `PhotoID` in the query, the save is refused: the page stays
            // on the edit form and no photo named `doc` exists.
            await b.Get($"{Blogs}BlogPhotoGalleryAddEdit?BlogID={blog}&PhotoID={id}");
            await b.Submit("BtnSaveInfo", Form("TxtPhotoName", doc));
            Assert.Contains("BlogPhotoGalleryAddEdit", b.Url.AbsolutePath);
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""BlogPhoto"" WHERE ""Name"" = @p0", doc));

            await b.Get(Blogs + "BlogPhotoGalleryAddEdit?BlogID=" + blog);
            // A .txt upload must leave no image name. `Row` is null either when no row was saved
            // or when the row's `Image` is NULL, and the test accepts both.
            await b.Submit("BtnSaveInfo", Form("TxtPhotoName", doc), "", ("FileUploadImg", "notes.txt", new byte[] { 65 }));
            Assert.Null(Row(@"SELECT ""Image"" FROM ""BlogPhoto"" WHERE ""Name"" = @p0", doc));
        }

        [Fact]
        public async Task A46_A_posts_videos_are_listed_and_deleted()
        {
            int cat = Category(Db.Unique("cat")), blog = Blog(Db.Unique("post"), cat);
            string title = Db.Unique("video");
            int id = Video(title, blog, cat);
            var b = await Admin();
            await b.Get(Blogs + "BlogVideoList?BlogID=" + blog);
            // The edit link in the list carries both the post ID and the video's `VideoUID`.
            Assert.NotNull(b.Doc.QuerySelector($"a[href='BlogVideoaddedit.aspx?BlogID={blog}&ID={id}']"));
            await Click(b, title, "LnkDelete");
            Assert.DoesNotContain(title, b.Html);
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""BlogVideo"" WHERE ""VideoUID"" = @p0", id));
        }

        [Fact]
        public async Task A47_A_youtube_video_is_added_to_a_post_then_edited_and_the_form_needs_a_post()
        {
            int cat = Category(Db.Unique("cat")), blog = Blog(Db.Unique("post"), cat);
            string title = Db.Unique("video");
            var b = await Admin();
            await b.Get(Blogs + "BlogVideoaddedit?BlogID=" + blog);
            // The blog and category IDs are not posted. The stored row takes `BlogID` from the
            // query and `CategoryID` from the post, with language 1.
            await b.Submit("BtnSave", Form("txtTitle", title, "txtBrief", "Watch", "txtvideoURL", "https://www.youtube.com/watch?v=xyz", "DdlShowInHome", "True"));
            Assert.EndsWith("/BlogVideoList", b.Url.AbsolutePath);
            Assert.Contains(title, b.Html);
            int id = Db.Scalar<int>(@"SELECT ""VideoUID"" FROM ""BlogVideo"" WHERE ""Title"" = @p0", title);
            Assert.Equal($"{blog}|{cat}|Watch|https://www.youtube.com/watch?v=xyz|t|t|1",
                Row(@"SELECT concat_ws('|', ""BlogID"", ""CategoryID"", ""Brief"", ""Embed"", ""IsVisible"", ""ShowInHome"", ""LangID"") FROM ""BlogVideo"" WHERE ""VideoUID"" = @p0", id));

            await b.Get($"{Blogs}BlogVideoaddedit?BlogID={blog}&ID={id}");
            Assert.Equal("https://www.youtube.com/watch?v=xyz", b.Fields()[b.Name("txtvideoURL")]);
            // `DdlIsActive` is stored in `IsVisible`, so False is read back as `f`.
            await b.Submit("BtnSave", Form("txtvideoURL", "https://www.youtube.com/watch?v=new", "DdlIsActive", "False"));
            Assert.Equal("https://www.youtube.com/watch?v=new|f", Row(@"SELECT concat_ws('|', ""Embed"", ""IsVisible"") FROM ""BlogVideo"" WHERE ""VideoUID"" = @p0", id));

            // Without a `BlogID` the video form does not open; it redirects to the blog list.
            await b.Get(Blogs + "BlogVideoaddedit");
            Assert.EndsWith("/BlogList.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public async Task A48_Social_media_links_are_listed_published_ordered_and_deleted()
        {
            string name = Db.Unique("social");
            // Seeds an unpublished link at order 3 so that publishing and reordering can be seen
            // apart in `State`.
            int id = Db.Scalar<int>(@"INSERT INTO ""SocialMedia"" (""SocialName"", ""SocialURL"", ""SocialIcon"", ""Publish"", ""OrderBy"", ""AddedBy"", ""DateAdded"", ""ModifiedBy"", ""DateModified"")
                VALUES (@p0, 'https://social.test', 'icon.png', false, 3, 1, now(), 1, now()) RETURNING ""SocialID""", name);
            // Reads publish state and order for the seeded ID. Returns null once the row is gone.
            string State() => Row(@"SELECT concat_ws('|', ""Publish"", ""OrderBy"") FROM ""SocialMedia"" WHERE ""SocialID"" = @p0", id);
            var b = await Admin();
            await b.Get("/Admins/Modules/SocialMedia/SocialMediaList");
            await Click(b, name, "LnkPublish");
            // Publishing changes only `Publish`; the order stays 3.
            Assert.Equal("t|3", State());
            Assert.Contains("Published", b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(name)).TextContent);
            await b.Submit("Btn_SaveOrder", new Dictionary<string, string> { [InRow(b, name, "TxtOrderBy")] = "8" });
            Assert.Contains("Order saved", b.Html);
            Assert.Equal("t|8", State());
            await Click(b, name, "LnkDelete");
            Assert.DoesNotContain(name, b.Html);
            Assert.Null(State());
        }

        [Fact]
        public async Task A49_A_social_media_link_is_added_with_its_icon_then_edited()
        {
            string name = Db.Unique("social");
            var b = await Admin();
            await b.Get("/Admins/Modules/SocialMedia/SocialMediaAddEdit");
            // New links are expected as published, order 1 and added by user 1, although none of
            // these is posted.
            await b.Submit("BtnSaveInfo", Form("TxtSocialName", name, "TxtSocialURL", "https://social.test/shop"), "", ("FileUpload1", "icon.png", Png));
            Assert.EndsWith("/Admins/Modules/SocialMedia/SocialMediaList", b.Url.AbsolutePath);
            Assert.Contains(name, b.Html);
            int id = Db.Scalar<int>(@"SELECT ""SocialID"" FROM ""SocialMedia"" WHERE ""SocialName"" = @p0", name);
            Assert.Equal("https://social.test/shop|t|1|1", Row(@"SELECT concat_ws('|', ""SocialURL"", ""Publish"", ""OrderBy"", ""AddedBy"") FROM ""SocialMedia"" WHERE ""SocialID"" = @p0", id));
            Assert.EndsWith(".png", Row(@"SELECT ""SocialIcon"" FROM ""SocialMedia"" WHERE ""SocialID"" = @p0", id));
            var shop = await new Browser().Get("/Language/En/ContactUs");
            // The storefront contact page shows the icon with the link's name as alt text. Its src
            // is fetched to prove the uploaded file is served as sent.
            var icon = await new Browser().Get(shop.Doc.QuerySelector($".social img[alt='{name}']").GetAttribute("src"));
            Assert.Equal(Png, icon.Bytes);

            await b.Get("/Admins/Modules/SocialMedia/SocialMediaAddEdit?ID=" + id);
            Assert.Contains(name, b.Text("h1"));
            // a file that is not an image is not stored: the icon stays
            await b.Submit("BtnSaveInfo", Form("TxtSocialURL", "https://social.test/new", "DdlPublish", "False"), "", ("FileUpload1", "picture.pdf", Png));
            // The last URL segment of the fetched icon equals the stored `SocialIcon` name, so
            // this shows the .pdf upload left the icon unchanged.
            Assert.Equal("https://social.test/new|f|1|" + icon.Url.Segments.Last(), Row(@"SELECT concat_ws('|', ""SocialURL"", ""Publish"", ""ModifiedBy"", ""SocialIcon"") FROM ""SocialMedia"" WHERE ""SocialID"" = @p0", id));
        }

        [Fact]
        public async Task A50_Home_slides_are_filtered_by_slider_ordered_and_deleted()
        {
            // Local helper: inserts a slide for the given slider number in language 2 and returns
            // its unique title.
            string Slide(int slider)
            {
                string title = Db.Unique("slide");
                Db.Exec(@"INSERT INTO ""HomeSlide"" (""SlideTitle"", ""SlideURL"", ""SlidePhotoName"", ""SlideCategoryNo"", ""SlideOrderBy"", ""LangID"") VALUES (@p0, '/x', 'none.jpg', @p1, 1, 2)", title, slider);
                return title;
            }
            // Two slides in slider 3 and one in slider 4 let the filter and the delete each act on
            // a different slide.
            string a = Slide(3), c = Slide(3), other = Slide(4);
            var b = await Admin();
            await b.Get("/Admins/Modules/HomeSlides/HomeSlidesList");
            // Choosing slider 3 posts back the dropdown. The list must then hide slider 4's slide
            // and show the '700 x 367' text.
            await b.Submit("ddlSliderNo", Form("ddlSliderNo", "3"));
            Assert.Contains(a, b.Html);
            Assert.DoesNotContain(other, b.Html);
            Assert.Contains("700 x 367", b.Html);
            await b.Submit("Btn_SaveOrder", new Dictionary<string, string> { [InRow(b, a, "TxtOrderBy")] = "6" });
            Assert.Equal(6, Db.Scalar<int>(@"SELECT ""SlideOrderBy"" FROM ""HomeSlide"" WHERE ""SlideTitle"" = @p0", a));
            await Click(b, c, "LnkDelete");
            Assert.DoesNotContain(c, b.Html);
            Assert.Equal(0, Db.Scalar<int>(@"SELECT count(*) FROM ""HomeSlide"" WHERE ""SlideTitle"" = @p0", c));
        }

        [Fact]
        public async Task A51_A_home_slide_is_added_with_its_image_then_edited_and_needs_a_slider_number()
        {
            string title = Db.Unique("slide");
            var b = await Admin();
            // The slider number and language come from the query; the expected row below stores
            // them as `SlideCategoryNo` 2 and `LangID` 2, with order 1.
            await b.Get("/Admins/Modules/HomeSlides/HomeSlidesAddEdit?SliderNo=2&LangID=2");
            await b.Submit("BtnSaveInfo", Form("TxtSlideName", title, "TxtSlideURL", "/Language/En/ShopProducts/Shop", "TxtSlideBrief", "Sub", "TxtSlideBtn", "Shop now", "TxtDescription", "Text"), "", ("FileUpload1", "slide.png", Png));
            Assert.EndsWith("/HomeSlidesList.aspx", b.Url.AbsolutePath);
            string photo = Row(@"SELECT ""SlidePhotoName"" FROM ""HomeSlide"" WHERE ""SlideTitle"" = @p0", title);
            // The stored name is `Slide_` plus a 36-character GUID string and the upload's
            // extension. The original name `slide.png` is not used, as the 404 below confirms.
            Assert.Matches("^Slide_[0-9a-f-]{36}\\.png$", photo);
            Assert.Equal($"/Language/En/ShopProducts/Shop|Sub|Shop now|Text|2|1|2", Row(@"SELECT concat_ws('|', ""SlideURL"", ""SlideSubTitle"", ""SlideButtonTitle"", ""SlideDescription"", ""SlideCategoryNo"", ""SlideOrderBy"", ""LangID"") FROM ""HomeSlide"" WHERE ""SlideTitle"" = @p0", title));
            Assert.Equal(HttpStatusCode.OK, (await new Browser().Get("/Files/HomeSlides/" + photo)).Status);
            Assert.Equal(HttpStatusCode.NotFound, (await new Browser().Get("/Files/HomeSlides/slide.png")).Status);

            // a file sent with the folder it was picked from is stored like any other
            await b.Get("/Admins/Modules/HomeSlides/HomeSlidesAddEdit?SliderNo=2&LangID=2");
            // A file name that includes a folder path is still stored under a GUID name, like any
            // other upload.
            await b.Submit("BtnSaveInfo", Form("TxtSlideName", title + "-f", "TxtSlideURL", "/x"), "", ("FileUpload1", "pictures/slide.png", Png));
            Assert.EndsWith("/HomeSlidesList.aspx", b.Url.AbsolutePath);
            Assert.Matches("^Slide_[0-9a-f-]{36}\\.png$", Row(@"SELECT ""SlidePhotoName"" FROM ""HomeSlide"" WHERE ""SlideTitle"" = @p0", title + "-f"));

            int id = Db.Scalar<int>(@"SELECT ""SlideUID"" FROM ""HomeSlide"" WHERE ""SlideTitle"" = @p0", title);
            await b.Get($"/Admins/Modules/HomeSlides/HomeSlidesAddEdit?ID={id}&SliderNo=2&LangID=2");
            Assert.Equal($"Edit Home Slides ({title})", b.Text("h1"));
            // a file that is not an image is not stored: the photo stays
            await b.Submit("BtnSaveInfo", Form("TxtSlideName", title + "-2"), "", ("FileUpload1", "picture.pdf", Png));
            // The title changes but the photo name from the first save stays, since the .pdf is
            // refused.
            Assert.Equal($"{title}-2|{photo}", Row(@"SELECT concat_ws('|', ""SlideTitle"", ""SlidePhotoName"") FROM ""HomeSlide"" WHERE ""SlideUID"" = @p0", id));

            // Slider number 9 is not accepted by the form, which redirects to the list.
            await b.Get("/Admins/Modules/HomeSlides/HomeSlidesAddEdit?SliderNo=9&LangID=2");
            Assert.EndsWith("/HomeSlidesList.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public async Task A52_Languages_are_listed_published_ordered_and_deleted()
        {
            string name = Db.Unique("lang");
            // Seeds an unpublished language at order 20 so `State` can show publish and order
            // separately.
            int id = Db.Scalar<int>(@"INSERT INTO ""Language"" (""Name"", ""LanguageCulture"", ""Published"", ""DisplayOrder"") VALUES (@p0, 'fr-FR', false, 20) RETURNING ""LangUID""", name);
            string State() => Row(@"SELECT concat_ws('|', ""Published"", ""DisplayOrder"") FROM ""Language"" WHERE ""LangUID"" = @p0", id);
            var b = await Admin();
            await b.Get("/Admins/Modules/Languages/Lang");
            await Click(b, name, "LnkPublish");
            // Publishing does not touch the order of 20.
            Assert.Equal("t|20", State());
            await b.Submit("Btn_SaveOrder", new Dictionary<string, string> { [InRow(b, name, "TxtOrderBy")] = "21" });
            Assert.Contains("Pages Order saved", b.Html);
            Assert.Equal("t|21", State());
            await Click(b, name, "LnkDelete");
            Assert.DoesNotContain(name, b.Html);
            Assert.Null(State());
        }

        [Fact]
        public async Task A53_A_language_is_added_then_edited()
        {
            string name = Db.Unique("lang");
            var b = await Admin();
            await b.Get("/Admins/Modules/Languages/LangAddEdit");
            // A new language is expected to start unpublished, as the `f` read back after the edit
            // shows.
            await b.Submit("BtnSaveInfo", Form("TxtLangName", name, "TxtLangSymbol", "de-DE"));
            Assert.EndsWith("/Lang.aspx", b.Url.AbsolutePath);
            Assert.Contains(name, b.Html);
            int id = Db.Scalar<int>(@"SELECT ""LangUID"" FROM ""Language"" WHERE ""Name"" = @p0", name);
            await b.Get("/Admins/Modules/Languages/LangAddEdit?LangID=" + id);
            Assert.Equal("de-DE", b.Fields()[b.Name("TxtLangSymbol")]);
            await b.Submit("BtnSaveInfo", Form("TxtLangName", name + "-2", "TxtLangSymbol", "de-AT"));
            Assert.Equal($"{name}-2|de-AT|f", Row(@"SELECT concat_ws('|', ""Name"", ""LanguageCulture"", ""Published"") FROM ""Language"" WHERE ""LangUID"" = @p0", id));
            // The added language row is removed directly at the end of the test.
            Db.Exec(@"DELETE FROM ""Language"" WHERE ""LangUID"" = @p0", id);
        }

        [Fact]
        public async Task A54_The_pages_manager_lists_menu_and_independent_pages_and_publishes_activates_orders_and_deletes_them()
        {
            string top = Db.Unique("menu"), sub = Db.Unique("sub"), alone = Db.Unique("alone");
            // `top` is a menu 2 item at the top level, `sub` is its child in menu 2, and `alone`
            // is an independent page with menu 0.
            int topId = Page(top, 2, true), subId = Page(sub, 2, true, topId), aloneId = Page(alone, 0, false);
            // Reads publish, active, display order and deleted flag. The seeded start is
            // `f|t|9|f`.
            string State(int id) => Row(@"SELECT concat_ws('|', ""Wpm_Publish"", ""Wpm_IsActive"", ""Wpm_DisplayOrder"", ""Wpm_IsDeleted"") FROM ""WPM_Pages"" WHERE ""Wpm_PageUID"" = @p0", id);
            var b = await Admin();
            await b.Get("/Admins/Modules/PagesManager/WPM");
            // Independent pages show before a menu is chosen; selecting menu 2 then lists the
            // child indented with a "__ " prefix.
            Assert.Contains(alone, b.Html);
            await b.Submit("ddlWpm_MenuNo", Form("ddlWpm_MenuNo", "2"));
            Assert.Contains("__ " + sub, b.Html);
            Assert.NotNull(b.Doc.QuerySelector($"a[href$='/Pages/{top}']"));
            // The parent's row in the list has no delete link.
            Assert.Null(b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(top)).QuerySelector("a[id*=LnkDelete]"));

            await Click(b, sub, "LnkPublish");
            Assert.Equal("t|t|9|f", State(subId));
            await Click(b, top, "LnkPublish");
            // Once the parent is published too, the generated menu file for menu 2 links the
            // child.
            Assert.Contains($"/Pages/{sub}", (await new Browser().Get("/Menus/en/SiteMenu_2.htm")).Html);
            // `LnkActive` switches the parent from active to inactive. The order save then sets 4,
            // which gives `t|f|4|f`.
            await Click(b, top, "LnkActive");
            await b.Submit("Btn_SaveOrder", new Dictionary<string, string> { [InRow(b, top, "TxtOrderBy")] = "4" });
            Assert.Equal("t|f|4|f", State(topId));
            await Click(b, sub, "LnkDelete");
            // Delete only sets `Wpm_IsDeleted`; the row stays with its other values. The page goes
            // out of the list and out of the regenerated menu file.
            Assert.Equal("t|t|9|t", State(subId));
            Assert.DoesNotContain(sub, b.Html);
            Assert.DoesNotContain(sub, (await new Browser().Get("/Menus/en/SiteMenu_2.htm")).Html);
            await Click(b, alone, "LnkDelete");
            Assert.EndsWith("|t", State(aloneId));
        }

        [Fact]
        public async Task A55_A56_A_cms_page_is_created_from_a_template_opens_on_the_storefront_and_its_info_and_content_are_edited()
        {
            string name = Db.Unique("page");
            var b = await Admin();
            await b.Get("/Admins/Modules/PagesManager/WPMAddEdit?IsMenu=1&MenuNo=1&LangID=2");
            // Choosing a template posts back and fills the editor with markup containing the typed
            // title as an h2.
            await b.Submit("ddlTemplates", Form("TxtPageTitle", "Delivery terms", "ddlTemplates", "wpm_layout_01"));
            Assert.Contains("<h2>Delivery terms</h2>", b.Fields()[b.Name("RadEditor1")]);
            // Saves a menu 1 page under parent 2 with an image. `TxtHttpURL` is not sent.
            await b.Submit("BtnSaveInfo", Form("TxtPageName", name, "TxtPageTitleInMenu", "Delivery", "DdlParentPage", "2", "DdlPublish", "True", "TxtMetaDescription", "How we deliver",
                "RadEditor1", "<h2>Delivery terms</h2><p>We deliver in two days.</p>"), "", ("FileUpload1", "page.png", Png));
            Assert.EndsWith("/Admins/Modules/Pagesmanager/WPM", b.Url.AbsolutePath);
            Assert.Contains(name, b.Html);
            int id = Db.Scalar<int>(@"SELECT ""Wpm_PageUID"" FROM ""WPM_Pages"" WHERE ""Wpm_PageName"" = @p0", name);
            string image = Row(@"SELECT ""Wpm_ImageURL"" FROM ""WPM_Pages"" WHERE ""Wpm_PageUID"" = @p0", id);
            // The trailing separator requires `Wpm_Seo_Priority` to be present but empty, since
            // `concat_ws` would skip a NULL. The page is expected in menu 1, marked as a menu item
            // and published.
            Assert.Equal("2|2|Delivery terms|Delivery|How we deliver|1|t|t|1|", Row(@"SELECT concat_ws('|', ""Wpm_ParentID"", ""LangID"", ""Wpm_PageTitle"", ""Wpm_PageTitleInMenu"", ""Wpm_MetaDescription"", ""Wpm_MenuNo"", ""Wpm_IsMenuItem"", ""Wpm_Publish"", ""AddedBy"", ""Wpm_Seo_Priority"") FROM ""WPM_Pages"" WHERE ""Wpm_PageUID"" = @p0", id));
            // The uploaded image is served from a folder named after the page ID.
            Assert.Equal(HttpStatusCode.OK, (await new Browser().Get($"/Files/WPM/{id}/{image}")).Status);
            // The new page appears in the regenerated menu 1 file and in the sitemap, and opens on
            // the storefront with its title and content.
            Assert.Contains($"/Pages/{name}", (await new Browser().Get("/Menus/en/SiteMenu_1.htm")).Html);
            Assert.Contains($"/Pages/{name}", (await new Browser().Get("/sitemap.xml")).Html);
            var shop = await new Browser().Get("/Pages/" + name);
            Assert.Equal("Delivery terms", shop.Doc.Title.Trim());
            Assert.Contains("We deliver in two days.", shop.Html);

            await b.Get($"/Admins/Modules/PagesManager/WPMAddEdit?PageID={id}&LangID=2&MenuNo=1&IsMenu=1&EditInfo=1");
            Assert.Equal("Edit Delivery terms", b.Text("h1"));
            Assert.Equal("2", b.Fields()[b.Name("DdlParentPage")]);
            // A null page name and an empty URL are posted. The name and the stored image stay,
            // while the title and SEO priority change.
            await b.Submit("BtnSaveInfo", Form("TxtPageName", null, "TxtPageTitle", "Shipping terms", "TxtWpm_Seo_Priority", "0.8", "TxtHttpURL", ""));
            Assert.Equal($"{name}|Shipping terms|0.8|{image}", Row(@"SELECT concat_ws('|', ""Wpm_PageName"", ""Wpm_PageTitle"", ""Wpm_Seo_Priority"", ""Wpm_ImageURL"") FROM ""WPM_Pages"" WHERE ""Wpm_PageUID"" = @p0", id));

            // `EditInfo=0` shows only the content editor; no title field is present.
            await b.Get($"/Admins/Modules/PagesManager/WPMAddEdit?PageID={id}&LangID=2&MenuNo=1&IsMenu=1&EditInfo=0");
            Assert.Null(b.Doc.QuerySelector("[name$=TxtPageTitle]"));
            await b.Submit("BtnSaveInfo", Form("RadEditor1", "<p>New delivery text.</p>"));
            // Saving new content moves the previous content into `WPM_Archives` for this page. The
            // storefront then serves the new text.
            Assert.Contains("We deliver in two days.", Row(@"SELECT ""ArchivesContent"" FROM ""WPM_Archives"" WHERE ""Wpm_PageID"" = @p0", id));
            Assert.Contains("New delivery text.", (await new Browser().Get($"/Pages/Default.aspx?PageName={name}")).Html);
        }

        [Fact]
        public async Task A55_An_independent_page_needs_a_free_name_and_the_page_form_a_language()
        {
            var b = await Admin();
            await b.Get("/Admins/Modules/PagesManager/WPMAddEdit?IsMenu=0&LangID=2");
            // Posting back on the name field with a name already in use ("Aboutus") marks it as
            // not available.
            await b.Submit("TxtPageName", Form("TxtPageName", "Aboutus"));
            Assert.NotNull(b.Doc.QuerySelector(".name-not-available"));
            // Saving with a name that is taken is refused; "Aboutus" is still found only once.
            await b.Submit("BtnSaveInfo", Form("TxtPageTitle", "Another about page"));
            Assert.Equal(1, Db.Scalar<int>(@"SELECT count(*) FROM ""WPM_Pages"" WHERE ""Wpm_PageName"" = 'Aboutus'"));
            string name = Db.Unique("alone");
            // With a free name the save goes through. The title posted in the refused save is
            // still held by the page, and an independent page is stored as not a menu item with
            // menu 0.
            await b.Submit("BtnSaveInfo", Form("TxtPageName", name));
            Assert.Equal("f|0|Another about page", Row(@"SELECT concat_ws('|', ""Wpm_IsMenuItem"", ""Wpm_MenuNo"", ""Wpm_PageTitle"") FROM ""WPM_Pages"" WHERE ""Wpm_PageName"" = @p0", name));

            // Without `LangID` the page form redirects to the pages manager list.
            await b.Get("/Admins/Modules/PagesManager/WPMAddEdit?IsMenu=0");
            Assert.EndsWith("/PagesManager/WPM.aspx", b.Url.AbsolutePath);
            // A page name that does not exist redirects the storefront to the site root.
            Assert.Equal("/", (await new Browser().Get("/Pages/" + Db.Unique("missing"))).Url.AbsolutePath);
        }
    }
}
