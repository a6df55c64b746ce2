-- The site's database on PostgreSQL, as stubs/SqlServer hands Functions.cs's calls on to it: the tables,
-- the seed rows that no job creates, and the stored procedures as functions (parameters named as the code sends them).

CREATE TABLE tbl_ads (id serial PRIMARY KEY, image text, url text);
CREATE TABLE tbl_AGENCIES (Company_Name text, Company_Country text, Company_Description text, Company_ID serial PRIMARY KEY,
    Company_Image text, Company_url text, FAMILY int, E_Active boolean NOT NULL DEFAULT false);
CREATE TABLE tb_Customers (Customer_ID serial PRIMARY KEY, Customer_Name text, Customer_Description text, Customer_Image text, Customer_url text);
CREATE TABLE tbl_ImageCategory (IG_ID serial PRIMARY KEY, IG_Name text, InsertUserID int, UpdateUserID int);
CREATE TABLE tbl_Images (IM_ID serial PRIMARY KEY, IM_Description text, IM_File text, IG_ID int REFERENCES tbl_ImageCategory, InsertUserID int);
CREATE TABLE E_CompanyData (CD_ID serial PRIMARY KEY, CD_EDataTypeName text, CD_EDataTypeText text, CD_Image text,
    CD_Parant int NOT NULL DEFAULT 0, CD_Active boolean NOT NULL DEFAULT true, CD_Order int);
CREATE TABLE tbl_Events (E_ID serial PRIMARY KEY, E_Name text, E_Date timestamp, E_BriefDesc text, E_Desc text, E_Image text,
    E_ShowInHome boolean NOT NULL DEFAULT false, E_Type int, E_Lang int);
CREATE TABLE Depertement (ID serial PRIMARY KEY, EName text, AName text);
CREATE TABLE tbl_Category (C_ID serial PRIMARY KEY, C_EName text, C_AName text);
CREATE TABLE tb_Products (P_ID serial PRIMARY KEY, P_Name text, C_ID int, P_Price text, P_Description text, P_Logo text, P_Lang int);
CREATE TABLE tbl_ProductImages (PI_ID serial PRIMARY KEY, PI_ProductID int, PI_Image text);
CREATE TABLE tbl_Branches (id serial PRIMARY KEY, AName text, EName text, AAdress text, EAdress text, Tel text, Mob text);
CREATE TABLE tbl_GallaryType (GT_ID serial PRIMARY KEY, GT_Image text, GT_EName text);
CREATE TABLE tbl_Gallery (G_ID serial PRIMARY KEY, GT_ID int, G_Image text, G_EName text);
CREATE TABLE tbl_Vidio (V_ID serial PRIMARY KEY, V_Link text, V_EName text, V_NOVisitor int NOT NULL DEFAULT 0);
CREATE TABLE tbl_Admins (A_ID serial PRIMARY KEY, A_UserName text, A_Password text, A_FullName text);
CREATE TABLE tbl_Comments (C_ID serial PRIMARY KEY, E_ID int, C_Name text, C_Text text, C_Active boolean NOT NULL DEFAULT false, C_Date timestamp);
CREATE TABLE tbl_General_Data (GD_ID int PRIMARY KEY, GD_Description text);
CREATE TABLE tbl_ContactUs (CU_ID serial PRIMARY KEY, CU_FullName text, CU_Email text, CU_Subject text, CU_Details text, CU_Type int, CU_Date timestamp);

INSERT INTO tbl_Admins (A_UserName, A_Password, A_FullName) VALUES ('admin', 'admin', 'Administrator');
INSERT INTO tbl_Branches (AName, EName, AAdress, EAdress, Tel, Mob) VALUES ('الفرع الرئيسي', 'Main branch', 'العنوان', 'Address', '000', '000');
INSERT INTO Depertement (EName, AName) VALUES ('Department', 'القسم');
INSERT INTO tbl_Category (C_EName, C_AName) VALUES ('First category', 'الفئة الأولى'), ('Second category', 'الفئة الثانية');

-- Ads
CREATE FUNCTION getHomeAds() RETURNS SETOF tbl_ads AS $$
    SELECT * FROM tbl_ads ORDER BY id DESC $$ LANGUAGE sql;
CREATE FUNCTION getAds(id int DEFAULT NULL) RETURNS SETOF tbl_ads AS $$
    SELECT * FROM tbl_ads WHERE getAds.id IS NULL OR tbl_ads.id = getAds.id ORDER BY tbl_ads.id $$ LANGUAGE sql;
CREATE FUNCTION select_one_flash(id int) RETURNS SETOF tbl_ads AS $$
    SELECT * FROM tbl_ads WHERE tbl_ads.id = select_one_flash.id $$ LANGUAGE sql;
CREATE FUNCTION InsertAds(image text, url text) RETURNS void AS $$
    INSERT INTO tbl_ads (image, url) VALUES (InsertAds.image, InsertAds.url) $$ LANGUAGE sql;
CREATE FUNCTION updateAds(image text, url text, id int) RETURNS void AS $$
    UPDATE tbl_ads SET image = updateAds.image, url = updateAds.url WHERE tbl_ads.id = updateAds.id $$ LANGUAGE sql;
CREATE FUNCTION DeleteAds(id int) RETURNS void AS $$
    DELETE FROM tbl_ads WHERE tbl_ads.id = DeleteAds.id $$ LANGUAGE sql;

-- Admin
CREATE FUNCTION IsAdmin(A_UserName text, A_Password text) RETURNS SETOF int AS $$
    SELECT A_ID FROM tbl_Admins WHERE tbl_Admins.A_UserName = IsAdmin.A_UserName AND tbl_Admins.A_Password = IsAdmin.A_Password $$ LANGUAGE sql;
