/*
 * End-to-end tests of the back office security pages: listing and editing users, managing roles,
 * granting menu entries to a role and moving users in and out of a role. Each test seeds its own
 * rows through Db with unique names, logs in through AdminShellTests, drives the pages with a
 * Browser by GET and postback submits, and then checks both the returned HTML and the database
 * rows. Several steps navigate by relative URLs, so they depend on the page loaded just before
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SolmeMex.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// Absolute prefix of the security pages; later relative links such as "UsersAddEdit.aspx"
        /// resolve against whichever of these pages was loaded last.
        /// </summary>
        const string Pages = "/Admins/Modules/Security/";

        /// <summary>
        /// RETURNING "Id" hands the new role's id back as the scalar, so callers can use it in URLs
        /// and mapping rows straight away.
        /// </summary>
        static int CreateRole(string name) => Db.Scalar<int>(@"INSERT INTO ""CustomerRole"" (""Name"") VALUES (@p0) RETURNING ""Id""", name);

        static int CreateUserWithoutRole(string name, string password = "pass-1")
        {
            int id = Db.CreateUser(name, password, 1);
            // Removing every role mapping after creation leaves a user with no role at all, which
            // the users list and the UserInRole page treat as a separate case.
            Db.Exec(@"DELETE FROM ""Customer_CustomerRole_Mapping"" WHERE ""Customer_Id"" = @p0", id);
            return id;
        }

        /// <summary>
        /// The suffix match ($=) finds the list whatever naming prefix the page puts in front of
        /// its field name, and the result is the option values in page order.
        /// </summary>
        static string[] Options(Browser b, string listId) =>
            b.Doc.QuerySelectorAll($"select[name$='{listId}'] option").Select(o => o.GetAttribute("value")).ToArray();

        /// <summary>The postback target of the link named <paramref name="text"/> in the table row that shows <paramref name="rowText"/>.</summary>
        static string RowLink(Browser b, string rowText, string text)
        {
            // First throws if no row contains the text, so a missing row fails the test here
            // rather than later.
            var row = b.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(rowText));
            string href = row.QuerySelectorAll("a").First(a => a.TextContent == text).GetAttribute("href");
            // The href holds the postback target between the first pair of single quotes:
            // "javascript:__doPostBack('Grid$ctl02$Del','')" splits into three pieces, and piece 1
            // is "Grid$ctl02$Del".
            return href.Split('\'')[1];
        }

        /// <summary>The field name of the tree node checkbox in front of the node <paramref name="title"/>.</summary>
        static string NodeBox(Browser b, string title) =>
            b.Doc.QuerySelectorAll("input[type=checkbox]").First(i => i.NextElementSibling?.TextContent == title).GetAttribute("name");

        [Fact]
        public async Task The_users_list_shows_back_office_users_and_users_without_a_role_but_not_customers()
        {
            string clerk = Db.Unique("clerk"), loose = Db.Unique("loose"), shopper = Db.Unique("shopper");
            // The user created with role 1 is expected in the list and the one created with role 3
            // is not.
            int clerkId = Db.CreateUser(clerk, "p", 1);
            CreateUserWithoutRole(loose);
            Db.CreateUser(shopper, "p", 3);
            var b = await AdminShellTests.LogIn();
            await b.Get(Pages + "UsersList");
            Assert.Contains(clerk, b.Html);
            Assert.Contains(loose, b.Html);
            Assert.DoesNotContain(shopper, b.Html);
            // Each listed user links to its edit page by id.
            Assert.NotNull(b.Doc.QuerySelector($"a[href='UsersAddEdit.aspx?id={clerkId}']"));
        }

        [Fact]
        public async Task A_new_user_is_saved_with_a_hashed_password_and_logs_in_once_given_a_role()
        {
            string name = Db.Unique("Author");
            var b = await AdminShellTests.LogIn();
            // Loaded first so that the relative "UsersAddEdit.aspx" below resolves inside the
            // security folder.
            await b.Get(Pages + "UsersList");
            await b.Get("UsersAddEdit.aspx");
            // A new user has no change-password button, and its password fields are sent directly.
            Assert.Null(b.Doc.QuerySelector("[id$=Btn_ChangePass]"));
            await b.Submit("BtnSubmit", new Dictionary<string, string>
            {
                ["TxtFirstNameL1"] = "Nour", ["TxtLastNameL1"] = "Adel", ["TxtEmail"] = name + "@Example.TEST", ["TxtUserName"] = name,
                ["DdlIsActive"] = "True", ["DdlIsAdmin"] = "False", ["DdlChangePassNextLogin"] = "False", ["TxtPassword"] = "Secret#1", ["TxtConfirmPassword"] = "Secret#1",
            });
            Assert.EndsWith("/Admins/Modules/Security/UsersList", b.Url.AbsolutePath);
            Assert.Contains("Nour Adel", b.Html);
            int id = Db.Scalar<int>(@"SELECT ""Id"" FROM ""Customer"" WHERE ""Username"" = @p0 AND ""Email"" = @p1 AND ""Active"" AND NOT ""IsAdmin""",
                name.ToLower(), (name + "@example.test").ToLower());
            Assert.NotEqual(0, id);

            // Without any role mapping the correct password still does not get the user into the
            // back office.
            Assert.Contains("you are not Authorized", (await AdminShellTests.LogIn(name, "Secret#1")).Html);
            Db.Exec(@"INSERT INTO ""Customer_CustomerRole_Mapping"" VALUES (@p0, 1, 1, now())", id);
            Assert.Contains("Welcome to the back office", (await AdminShellTests.LogIn(name, "Secret#1")).Html);
        }

        [Fact]
        public async Task Editing_a_user_keeps_the_password_until_change_password_is_used()
        {
            string name = Db.Unique("editor");
            int id = Db.CreateUser(name, "old-pass", 1);
            var b = await AdminShellTests.LogIn();
            await b.Get(Pages + "UsersAddEdit.aspx?id=" + id);
            Assert.Equal(name, b.Doc.QuerySelector("[name$=TxtUserName]").GetAttribute("value"));
            // When an existing user is edited, no password field is rendered, so a plain save
            // cannot change the password.
            Assert.Null(b.Doc.QuerySelector("[name$=TxtPassword]"));
            await b.Submit("BtnSubmit", new Dictionary<string, string> { ["TxtLastNameL1"] = "Renamed", ["DdlChangePassNextLogin"] = "True" });
            Assert.Equal("Renamed", Db.Scalar<string>(@"SELECT ""LastName"" FROM ""Customer"" WHERE ""Id"" = @p0 AND ""ChangePassNextLogin""", id));
            // With ChangePassNextLogin set, logging in with the old password shows the password
            // reset field instead of the back office.
            Assert.NotNull((await AdminShellTests.LogIn(name, "old-pass")).Doc.QuerySelector("[name$='TxtPasswordReset']"));

            await b.Get(Pages + "UsersAddEdit.aspx?id=" + id);
            // This postback brings up the password fields that the following submit fills in.
            await b.Submit("Btn_ChangePass");
            await b.Submit("BtnSubmit", new Dictionary<string, string> { ["DdlChangePassNextLogin"] = "False", ["TxtPassword"] = "new-pass", ["TxtConfirmPassword"] = "new-pass" });
            Assert.EndsWith("/Admins/Modules/Security/UsersList", b.Url.AbsolutePath);
            Assert.Contains("Welcome to the back office", (await AdminShellTests.LogIn(name, "new-pass")).Html);
            Assert.Contains("you are not Authorized", (await AdminShellTests.LogIn(name, "old-pass")).Html);
        }

        [Fact]
        public async Task A_username_of_a_back_office_user_is_refused_but_a_customers_username_may_be_reused()
        {
            string staff = Db.Unique("staff"), shopper = Db.Unique("shopper");
            Db.CreateUser(staff, "p", 1);
            Db.CreateUser(shopper, "p", 3);
            var b = await AdminShellTests.LogIn();
            var form = new Dictionary<string, string> { ["TxtFirstNameL1"] = "A", ["TxtLastNameL1"] = "B", ["TxtEmail"] = "a@b.test", ["TxtPassword"] = "p" };

            await b.Get(Pages + "UsersAddEdit.aspx");
            // Upper-casing the name checks that the uniqueness test ignores case; the count
            // afterwards proves no second row was written.
            await b.Submit("BtnSubmit", new Dictionary<string, string>(form) { ["TxtUserName"] = staff.ToUpper() });
            Assert.Contains("MessageShow('Username used please try another username')", b.Html);
            Assert.Equal(1L, Db.Scalar<long>(@"SELECT count(*) FROM ""Customer"" WHERE lower(""Username"") = @p0", staff));

            int otherId = Db.CreateUser(Db.Unique("other"), "p", 1);
            await b.Get(Pages + "UsersAddEdit.aspx?id=" + otherId);
            // Renaming a different existing user to a taken username is refused the same way as
            // creating one.
            await b.Submit("BtnSubmit", new Dictionary<string, string> { ["TxtUserName"] = staff });
            Assert.Contains("MessageShow('Username used please try another username')", b.Html);

            await b.Get(Pages + "UsersAddEdit.aspx");
            await b.Submit("BtnSubmit", new Dictionary<string, string>(form) { ["TxtUserName"] = shopper });
            Assert.EndsWith("/UsersList", b.Url.AbsolutePath);
            // A username held only by a customer may be taken again, leaving two rows with that
            // name.
            Assert.Equal(2L, Db.Scalar<long>(@"SELECT count(*) FROM ""Customer"" WHERE ""Username"" = @p0", shopper));
        }

        [Fact]
        public async Task The_roles_list_shows_roles_that_are_not_system_roles_and_deletes_one()
        {
            string keep = Db.Unique("Keep"), drop = Db.Unique("Drop");
            CreateRole(keep);
            int dropId = CreateRole(drop);
            var b = await AdminShellTests.LogIn();
            await b.Get(Pages + "RolesList");
            Assert.Contains(drop, b.Text("table.list"));
            // System roles such as Administrators are left out of the list.
            Assert.DoesNotContain("Administrators", b.Text("table.list"));
            Assert.NotNull(b.Doc.QuerySelector($"a[href='RolesAddEdit.aspx?id={dropId}']"));

            // Delete is a postback link in the role's row, so its target is submitted rather than
            // followed.
            await b.Submit(RowLink(b, drop, "Delete"));
            Assert.DoesNotContain(drop, b.Text("table.list"));
            Assert.Contains(keep, b.Text("table.list"));
            Assert.Equal(0L, Db.Scalar<long>(@"SELECT count(*) FROM ""CustomerRole"" WHERE ""Id"" = @p0", dropId));
        }

        [Fact]
        public async Task A_role_is_created_and_renamed()
        {
            string name = Db.Unique("Editors"), renamed = Db.Unique("Writers");
            var b = await AdminShellTests.LogIn();
            await b.Get(Pages + "RolesList");
            await b.Get("RolesAddEdit.aspx");
            // The surrounding spaces are sent on purpose; the exact-name lookup below only finds
            // the row if the page trimmed them.
            await b.Submit("BtnSubmit", new Dictionary<string, string> { ["TxtRoleName"] = "  " + name + " " });
            Assert.EndsWith("/Admins/Modules/Security/RolesList", b.Url.AbsolutePath);
            Assert.Contains(name, b.Text("table.list"));
            int id = Db.Scalar<int>(@"SELECT ""Id"" FROM ""CustomerRole"" WHERE ""Name"" = @p0 AND NOT ""IsSystemRole""", name);

            // Relative to RolesList, where the save above redirected.
            await b.Get("RolesAddEdit.aspx?id=" + id);
            Assert.Equal(name, b.Doc.QuerySelector("[name$=TxtRoleName]").GetAttribute("value"));
            await b.Submit("BtnSubmit", new Dictionary<string, string> { ["TxtRoleName"] = renamed });
            Assert.Contains(renamed, b.Text("table.list"));
            Assert.Equal(renamed, Db.Scalar<string>(@"SELECT ""Name"" FROM ""CustomerRole"" WHERE ""Id"" = @p0", id));
        }

        [Fact]
        public async Task Menu_entries_granted_to_a_role_make_up_the_menu_its_users_see()
        {
            string roleName = Db.Unique("Sales desk"), user = Db.Unique("seller");
            int role = CreateRole(roleName);
            Db.CreateUser(user, "sell-pass", role);
            var admin = await AdminShellTests.LogIn();
            await admin.Get(Pages + "RoleMenuPermission");

            async Task Grant(params string[] titles)
            {
                // Choosing the role by postback first makes the checkboxes show that role's
                // current grants before any are changed.
                await admin.Submit("DdlRoles", new Dictionary<string, string> { ["DdlRoles"] = role.ToString() });
                // Every box checked at this point goes into the form with a null value and only
                // the requested nodes are set to "on"; the second grant below expects only its own
                // two menu ids to remain, so earlier grants are cleared by this submit.
                var values = admin.Doc.QuerySelectorAll("input[type=checkbox][checked]").ToDictionary(i => i.GetAttribute("name"), i => (string)null);
                foreach (var t in titles) values[NodeBox(admin, t)] = "on";
                await admin.Submit("BtnSubmit", values);
                Assert.Contains("MessageShow('Successfully Process Status')", admin.Html);
            }

            await Grant("Sales", "Orders");
            // string_agg with ORDER BY gives the granted menu ids as one sorted, comma-joined
            // string, here expected to be "20,21".
            Assert.Equal("20,21", Db.Scalar<string>(@"SELECT string_agg(""MenuUID""::text, ',' ORDER BY ""MenuUID"") FROM ""RoleMenu"" WHERE ""RoleUID"" = @p0", role));
            Assert.Equal(new[] { "Orders", "Sales" }, admin.Doc.QuerySelectorAll("input[type=checkbox][checked]").Select(i => i.NextElementSibling.TextContent).OrderBy(t => t));
            var seller = await AdminShellTests.LogIn(user, "sell-pass");
            // The role's user sees the order list link but not the product list link.
            Assert.NotNull(seller.Doc.QuerySelector("a[href='/Admins/Modules/Sales/OrderList']"));
            Assert.Null(seller.Doc.QuerySelector("a[href='/Admins/Modules/Products/ProductList']"));

            await Grant("Catalog", "Products");
            Assert.Equal("10,11", Db.Scalar<string>(@"SELECT string_agg(""MenuUID""::text, ',' ORDER BY ""MenuUID"") FROM ""RoleMenu"" WHERE ""RoleUID"" = @p0", role));
            // A fresh page load in the same session already reflects the new grants without
            // logging in again.
            await seller.Get("/Admins/Default.aspx");
            Assert.NotNull(seller.Doc.QuerySelector("a[href='/Admins/Modules/Products/ProductList']"));
            Assert.Null(seller.Doc.QuerySelector("a[href='/Admins/Modules/Sales/OrderList']"));
        }

        [Fact]
        public async Task Users_moved_into_a_new_role_become_its_members_and_those_moved_out_leave_it()
        {
            int role = CreateRole(Db.Unique("Packers"));
            string newcomer = Db.Unique("newcomer");
            int newcomerId = CreateUserWithoutRole(newcomer, "pack-pass"), otherId = CreateUserWithoutRole(Db.Unique("other"));
            // Only mappings with AddedBy 0 are counted; string_agg gives NULL when no row matches,
            // which the emptied role relies on.
            string members = @"SELECT string_agg(""Customer_Id""::text, ',' ORDER BY ""Customer_Id"") FROM ""Customer_CustomerRole_Mapping"" WHERE ""CustomerRole_Id"" = @p0 AND ""AddedBy"" = 0";
            var b = await AdminShellTests.LogIn();
            await b.Get(Pages + "UserInRole");
            await b.Submit("DdlRoles", new Dictionary<string, string> { ["DdlRoles"] = role.ToString() });
            // A user without a role is offered in the available list once the role is chosen.
            Assert.Contains(newcomerId.ToString(), Options(b, "Lst_All"));
            Assert.Empty(Options(b, "Lst_Selected"));

            // Both ids go into the selected list as one comma-joined value while the available
            // list is sent empty.
            await b.Submit("BtnSubmit", new Dictionary<string, string> { ["Lst_Selected"] = newcomerId + "," + otherId, ["Lst_All"] = null });
            Assert.Equal(newcomerId + "," + otherId, Db.Scalar<string>(members, role));
            // Sorting numerically puts the ids in creation order, matching the array built from
            // the two ids.
            Assert.Equal(new[] { newcomerId.ToString(), otherId.ToString() }, Options(b, "Lst_Selected").OrderBy(int.Parse));
            Assert.DoesNotContain(newcomerId.ToString(), Options(b, "Lst_All"));
            // Membership in the new role is enough for the newcomer to reach the back office.
            Assert.Contains("Welcome to the back office", (await AdminShellTests.LogIn(newcomer, "pack-pass")).Html);

            // Sending both ids back into the available list removes both mappings.
            await b.Submit("BtnSubmit", new Dictionary<string, string> { ["Lst_Selected"] = null, ["Lst_All"] = newcomerId + "," + otherId });
            Assert.Null(Db.Scalar<string>(members, role));
            Assert.Empty(Options(b, "Lst_Selected"));
            Assert.Contains(otherId.ToString(), Options(b, "Lst_All"));
        }

        [Fact]
        public async Task A_user_who_is_not_an_administrator_is_sent_away_from_every_security_page()
        {
            string name = Db.Unique("clerk");
            Db.CreateUser(name, "clerk-pass", 1);
            var b = await AdminShellTests.LogIn(name, "clerk-pass");
            // Every security page is tried by its .aspx name.
            foreach (var page in new[] { "UsersList", "UsersAddEdit", "RolesList", "RolesAddEdit", "RoleMenuPermission", "UserInRole" })
            {
                await b.Get(Pages + page + ".aspx");
                // Each request ends at the site root instead of the requested page.
                Assert.Equal("/", b.Url.AbsolutePath);
            }
        }
    }
}
