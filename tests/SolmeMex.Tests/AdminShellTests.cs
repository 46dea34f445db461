/*
 * End-to-end xUnit tests of the back office's login, shell, session end, password change and role
 * checks, run against the live site through Browser. LogIn loads the login page and then posts the
 * credentials; every other test here, and the catalogue tests, start from the browser it returns.
 * Users other than the default administrator are created inside the test that needs them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace SolmeMex.Tests
{
    public class AdminShellTests
    {
        /// <summary>
        /// Returns the browser on whatever page the login postback ends at, so a refused login
        /// still returns normally and the caller checks Url or Html. Passing an existing browser
        /// logs in again with its cookies. The defaults are the administrator account the first
        /// test expects to see as Site Administrator.
        /// </summary>
        public static async Task<Browser> LogIn(string user = "admin", string password = "Admin@123", Browser b = null)
        {
            b ??= new Browser();
            // The login page is loaded first because Submit posts the fields of the current
            // document, including the hidden Web Forms state the server needs to raise the
            // button's click.
            await b.Get("/Admins/Login.aspx");
            return await b.Submit("BtnLogin", new Dictionary<string, string> { ["TxtUsername"] = user, ["TxtPassword"] = password });
        }

        [Fact]
        public async Task Administrator_logs_in_and_sees_the_shell_with_the_role_menu_and_security_link()
        {
            var b = await LogIn();
            Assert.Contains("Welcome to the back office", b.Html);
            Assert.Equal("Site Administrator", b.Text(".user-name"));
            // The Products link, found by its exact href, stands for the role menu. LiSecurity is
            // the item the last test expects to be missing for a user without the admin flag.
            Assert.NotNull(b.Doc.QuerySelector("a[href='/Admins/Modules/Products/ProductList']"));
            Assert.NotNull(b.Doc.QuerySelector("[id$=LiSecurity]"));
        }

        [Fact]
        public async Task A_wrong_password_is_refused_with_the_page_message()
        {
            var b = await LogIn(password: "wrong");
            // A refused login stays on the login page and shows its message instead of
            // redirecting.
            Assert.EndsWith("/Admins/Login.aspx", b.Url.AbsolutePath);
            Assert.Contains("you are not Authorized, please check username and password", b.Html);
        }

        [Fact]
        public async Task A_back_office_page_without_login_goes_to_the_login_page_with_its_return_url()
        {
            var b = await new Browser().Get("/Admins/Default.aspx");
            Assert.EndsWith("/Admins/Login.aspx", b.Url.AbsolutePath);
            Assert.Contains("ReturnUrl=", b.Url.Query);
            // The ReturnUrl value is URL-encoded in the query, so it is unescaped before looking
            // for Default.aspx.
            Assert.Contains("Default.aspx", System.Uri.UnescapeDataString(b.Url.Query));

            // the login cookie alone, once the session has ended, is no login either, not even for a postback
            var ended = await LogIn();
            await ended.Get("/Admins/Modules/Products/ProductList");
            // Only the session cookie is marked expired and the login cookie stays in the
            // container, so this checks that a login cookie without a session counts as logged
            // out.
            ended.Cookies.GetCookies(new System.Uri(Browser.Root))["ASP.NET_SessionId"].Expired = true;
            // DdlBrand has no button, so it goes as an auto-postback through __EVENTTARGET. The
            // check covers postbacks as well as plain GETs, and expects the lowercase
            // /Admins/login address.
            await ended.Submit("DdlBrand");
            Assert.EndsWith("/Admins/login", ended.Url.AbsolutePath);
        }

        [Fact]
        public async Task A_user_flagged_to_change_the_password_sets_a_new_one_then_logs_in_with_it()
        {
            string name = Db.Unique("editor");
            // The user is created with the change-password flag set. After logging in, the page is
            // expected to show the reset field instead of the shell.
            Db.CreateUser(name, "first-pass", 1, changePassNextLogin: true);
            var b = await LogIn(name, "first-pass");
            Assert.NotNull(b.Doc.QuerySelector("[name$='TxtPasswordReset']"));
            await b.Submit("BtnResetPass", new Dictionary<string, string> { ["TxtPasswordReset"] = "second-pass", ["TxtConfirmPassword"] = "second-pass" });
            // The reset must clear the flag in the Customer row, or the next login would ask for a
            // new password again.
            Assert.False(Db.Scalar<bool>(@"SELECT ""ChangePassNextLogin"" FROM ""Customer"" WHERE ""Username"" = @p0", name));

            // The new password must open the shell, and the first one must now be refused.
            Assert.Contains("Welcome to the back office", (await LogIn(name, "second-pass")).Html);
            Assert.Contains("you are not Authorized", (await LogIn(name, "first-pass")).Html);
        }

        [Fact]
        public async Task Logging_out_ends_the_back_office_session()
        {
            var b = await LogIn();
            // Logging out redirects to the lowercase login address.
            await b.Get("/Admins/logout");
            Assert.EndsWith("/Admins/login", b.Url.AbsolutePath);
            await b.Get("/Admins/Default.aspx");
            // Case is ignored because the redirect may use Login.aspx or login. The username field
            // shows that a login form was served.
            Assert.EndsWith("login", b.Url.AbsolutePath, System.StringComparison.OrdinalIgnoreCase);
            Assert.NotNull(b.Doc.QuerySelector("[name$='TxtUsername']"));
        }

        [Fact]
        public async Task A_user_without_the_admin_flag_sees_no_security_link_and_is_sent_away_from_security_pages()
        {
            string name = Db.Unique("clerk");
            Db.CreateUser(name, "clerk-pass", 1);
            var b = await LogIn(name, "clerk-pass");
            // A user created without the admin flag gets no LiSecurity item. Opening a security
            // page directly lands on the site root rather than the login page.
            Assert.Null(b.Doc.QuerySelector("[id$=LiSecurity]"));
            await b.Get("/Admins/Modules/Security/_default.aspx");
            Assert.Equal("/", b.Url.AbsolutePath);
        }
    }
}
