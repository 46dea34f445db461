INSERT INTO "Language" ("LangUID", "Name", "LanguageCulture", "UniqueSeoCode", "Published", "DisplayOrder", "ShortName")
VALUES (2, 'English', 'en-US', 'en', true, 1, 'en');

INSERT INTO "CustomerRole" ("Id", "Name", "IsSystemRole") VALUES
  (1, 'Administrators', true),
  (3, 'Customers', true),
  (4, 'Guests', true);

INSERT INTO "Country" ("Id", "Name") VALUES (32, 'Egypt');
INSERT INTO "StateProvince" ("CountryId", "Name") VALUES (32, 'Cairo'), (32, 'Giza'), (32, 'Alexandria');

INSERT INTO "Menu" ("MenuUID", "MenuTitleEn", "MenuURL", "Parent", "Publish", "OrderBy") VALUES
  (1, 'Dashboard', '/Admins/Default', NULL, true, 1),
  (10, 'Catalog', NULL, NULL, true, 2),
  (11, 'Products', '/Admins/Modules/Products/ProductList', 10, true, 1),
  (12, 'Categories', '/Admins/Modules/Categories/CategoryList', 10, true, 2),
  (13, 'Brands', '/Admins/Modules/BrandsProduct/BrandList', 10, true, 3),
  (14, 'Product attributes', '/Admins/Modules/AttributesOfProduct/ProductAttributeList', 10, true, 4),
  (15, 'Specification attributes', '/Admins/Modules/SpecificationList/SpecificationAttributeList', 10, true, 5),
  (20, 'Sales', NULL, NULL, true, 3),
  (21, 'Orders', '/Admins/Modules/Sales/OrderList', 20, true, 1),
  (22, 'Shipping fees', '/Admins/Modules/Sales/ShippingFeesList', 20, true, 2),
  (23, 'Discounts', '/Admins/Modules/Discounts/DiscountList', 20, true, 3),
  (24, 'Discount types', '/Admins/Modules/DiscountTypes/DiscountTypeList', 20, true, 4),
  (30, 'Customers', NULL, NULL, true, 4),
  (31, 'Customers', '/Admins/Modules/Customers/CustomerList', 30, true, 1),
  (32, 'Product ratings', '/Admins/Modules/Customers/RateList', 30, true, 2),
  (33, 'Visited products', '/Admins/Modules/Customers/VisitorsProductsList', 30, true, 3),
  (40, 'Content', NULL, NULL, true, 5),
  (41, 'Pages', '/Admins/Modules/PagesManager/WPM', 40, true, 1),
  (42, 'Blogs', '/Admins/Modules/BlogSection/BlogList', 40, true, 2),
  (43, 'Blog categories', '/Admins/Modules/BlogSection/BlogCategoriesList', 40, true, 3),
  (44, 'Home slides', '/Admins/Modules/HomeSlides/HomeSlidesList', 40, true, 4),
  (45, 'Social media', '/Admins/Modules/SocialMedia/SocialMediaList', 40, true, 5),
  (50, 'Configuration', NULL, NULL, true, 6),
  (51, 'Languages', '/Admins/Modules/Languages/Lang', 50, true, 1),
  (52, 'States / provinces', '/Admins/Modules/Configurations/StateProvincesList', 50, true, 2),
  (60, 'Security', NULL, NULL, true, 7),
  (61, 'Users', '/Admins/Modules/Security/UsersList', 60, true, 1),
  (62, 'Roles', '/Admins/Modules/Security/RolesList', 60, true, 2),
  (63, 'Role permissions', '/Admins/Modules/Security/RoleMenuPermission', 60, true, 3),
  (64, 'Users in roles', '/Admins/Modules/Security/UserInRole', 60, true, 4);

INSERT INTO "RoleMenu" ("RoleUID", "MenuUID", "CreatedBy", "DateCreated")
SELECT 1, "MenuUID", 0, now() FROM "Menu";

-- Names are matched exactly (case-sensitive here): Footer_Other_Pages must be page 1 and Footer_QUICK_LINKS page 6 (OtherPage/QuickLinks controls)
INSERT INTO "WPM_Pages" ("Wpm_PageUID", "Wpm_ParentID", "LangID", "Wpm_PageName", "Wpm_PageTitle", "Wpm_PageTitleInMenu", "Wpm_Content",
  "Wpm_HttpURL", "Wpm_MenuNo", "Wpm_DisplayOrder", "Wpm_IsMenuItem", "Wpm_EnableSub", "Wpm_EnableDelete",
  "Wpm_MetaKeywords", "Wpm_MetaDescription", "Wpm_PageTarget", "Wpm_Seo_ChangeFreq", "Wpm_Seo_Priority", "Wpm_IsActive", "Wpm_IsDeleted",
  "Wpm_Publish", "Wpm_EnableEdit", "Wpm_EnableEditInfo", "Wpm_EnablePreview", "Wpm_EnableChangeTemplate", "AddedBy", "DateAdded", "ModifiedBy", "DateModified")
SELECT v.*, 'sample shop, beauty, care, cosmetics', v.title, '_self', 'monthly', '0.5', true, false, true, true, true, true, false, 0, now(), 0, now()
FROM (VALUES
  (1, NULL, 2, 'Footer_Other_Pages', 'Other Pages', 'Other Pages', NULL, '', 3, 1, true, true, false),
  (2, NULL, 2, 'Home', 'Sample Shop | Beauty and care products', 'Home', NULL, '/Language/En', 1, 1, true, true, false),
  (3, 1, 2, 'Footer_AboutUs', 'About Us', 'About Us', NULL, '/Language/En/AboutUs', 3, 1, true, true, true),
  (4, 1, 2, 'Footer_OurMission', 'Our Mission', 'Our Mission', NULL, '/Language/En/OurMission', 3, 2, true, true, true),
  (5, 1, 2, 'Footer_OurVision', 'Our Vision', 'Our Vision', NULL, '/Language/En/OurVision', 3, 3, true, true, true),
  (6, NULL, 2, 'Footer_QUICK_LINKS', 'Quick Links', 'Quick Links', NULL, '', 3, 2, true, true, false),
  (7, 6, 2, 'Footer_Shop', 'Shop', 'Shop', NULL, '/Language/En/ShopProducts/Shop', 3, 1, true, true, true),
  (8, 6, 2, 'Footer_Blogs', 'Blog', 'Blog', NULL, '/Language/En/BlogsSection/BlogList', 3, 2, true, true, true),
  (9, 6, 2, 'Footer_ContactUs', 'Contact Us', 'Contact Us', NULL, '/Language/En/ContactUs', 3, 3, true, true, true),
  (10, 6, 2, 'Footer_MyAccount', 'My Account', 'My Account', NULL, '/Language/En/Customers/MyAccount', 3, 4, true, true, true),
  (11, 2, 2, 'Aboutus', 'About Us', 'About Us',
   '<p>Sample Shop is an online store for beauty and personal care products. We pick every product we sell and ship it quickly to your door.</p>',
   '/Language/En/AboutUs', 1, 1, true, true, false),
  (12, 2, 2, 'Shop', 'Shop', 'Shop', NULL, '/Language/En/ShopProducts/Shop', 1, 2, true, true, true),
  (13, 2, 2, 'Our Mission', 'Our Mission', 'Our Mission',
   '<p>Our mission is to make good quality care products easy to find, fairly priced and delivered on time.</p>',
   '/Language/En/OurMission', 1, 3, true, true, false),
  (14, 2, 2, 'Our Vision', 'Our Vision', 'Our Vision',
   '<p>We want to be the first place our customers think of when they shop for beauty and care products online.</p>',
   '/Language/En/OurVision', 1, 4, true, true, false),
  (15, 2, 2, 'Blogs', 'Blog', 'Blog', '<p>News, tips and guides from the Sample Shop team.</p>',
   '/Language/En/BlogsSection/BlogList', 1, 5, true, true, false),
  (16, 2, 2, 'ContactUs', 'Contact Us', 'Contact Us',
   '<p>Questions about a product or an order? Send us a message with the form below and we will answer within one working day.</p>',
   '/Language/En/ContactUs', 1, 6, true, true, false),
  (17, NULL, 2, 'TopHeader', 'Top Header', NULL, 'Free delivery on orders over 500 EGP', '', 0, 1, false, false, false),
  (18, NULL, 2, 'Contact_Map', 'Our Address', NULL,
   '<p>Sample Shop, 10 Tahrir Street, Cairo, Egypt<br />Phone: +20 2 0000 0000<br />Saturday to Thursday, 9:00 to 18:00</p>',
   '', 0, 2, false, false, false),
  (19, NULL, 2, 'FooterAboutUs', 'Footer AboutUs', NULL,
   '<p>Sample Shop brings you trusted beauty and care brands at fair prices, with fast delivery across Egypt.</p>', '', 0, 3, false, false, false),
  (20, NULL, 2, 'About Area', 'Who We Are',  NULL,
   '<p>We are a small team that loves good products. Every item in our shop is chosen, tested and described by us.</p>', '', 0, 4, false, false, false),
  (21, NULL, 2, 'Wrapper Area', 'Shop with confidence', NULL,
   '<p>Original products, secure checkout and easy returns within 14 days.</p>', '', 0, 5, false, false, false)
) AS v (id, parent, lang, name, title, menutitle, content, url, menuno, ord, ismenu, enablesub, enabledelete);

SELECT setval(pg_get_serial_sequence('"Language"', 'LangUID'), (SELECT max("LangUID") FROM "Language"));
SELECT setval(pg_get_serial_sequence('"CustomerRole"', 'Id'), (SELECT max("Id") FROM "CustomerRole"));
SELECT setval(pg_get_serial_sequence('"Country"', 'Id'), (SELECT max("Id") FROM "Country"));
SELECT setval(pg_get_serial_sequence('"Menu"', 'MenuUID'), (SELECT max("MenuUID") FROM "Menu"));
SELECT setval(pg_get_serial_sequence('"WPM_Pages"', 'Wpm_PageUID'), (SELECT max("Wpm_PageUID") FROM "WPM_Pages"));

-- The back-office administrator: admin / Admin@123 (UserProfileManager.EncryptPassword).
INSERT INTO "Customer" ("Id", "CustomerGuid", "Username", "Email", "Password", "PasswordSalt", "FirstName", "LastName", "Active", "IsAdmin", "ChangePassNextLogin", "CreatedOnUtc", "LastLoginDateUtc", "LastActivityDateUtc")
VALUES (1, '8a1e3c55-2f4b-4d7a-9c61-0b5e2d9f4a13', 'admin', 'admin@solmemex.test', 'rboNICYDfukMu0HXdBC0OFyh3CqkvIf7ISGu0XnPyeo=', '5b0f6a52-8d53-4c2e-9d1b-2f0e6c3a7d41', 'Site', 'Administrator', true, true, false, now(), now(), now());
INSERT INTO "Customer_CustomerRole_Mapping" ("Customer_Id", "CustomerRole_Id", "AddedBy", "DateAdded") VALUES (1, 1, 1, now());
SELECT setval(pg_get_serial_sequence('"Customer"', 'Id'), (SELECT max("Id") FROM "Customer"));
