-- The site's database on PostgreSQL, as stubs/SqlServer hands Functions.cs's calls on to it: the tables,
-- the seed rows that no job creates, and the stored procedures as functions (parameters named as the code sends them).

CREATE TABLE tbl_ads (id serial PRIMARY KEY, image text, url text);
CREATE TABLE tbl_AGENCIES (Company_Name text, Company_Country text, Company_Description text, Company_ID serial PRIMARY KEY,
    Company_Image text, Company_url text, FAMILY int, E_Active boolean NOT NULL DEFAULT false);
CREATE TABLE tb_Customers (Customer_ID serial PRIMARY KEY, Customer_Name text, Customer_Description text, Customer_Image text, Customer_url text);
CREATE TABLE tbl_ImageCategory (IG_ID serial PRIMARY KEY, IG_Name text, InsertUserID int, UpdateUserID int);
CREATE TABLE tbl_Images (IM_ID serial PRIMARY KEY, IM_Description text, IM_File text, IG_ID int, InsertUserID int);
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

-- Site search
CREATE FUNCTION search_all(keyword text) RETURNS TABLE (kind text, id int, title text) AS $$
    SELECT CASE WHEN E_Type = 2 THEN 'blog' ELSE 'news' END, E_ID, E_Name FROM tbl_Events
        WHERE E_Name ILIKE '%' || keyword || '%' OR E_BriefDesc ILIKE '%' || keyword || '%' OR E_Desc ILIKE '%' || keyword || '%'
    UNION ALL
    SELECT 'product', P_ID, P_Name FROM tb_Products
        WHERE P_Name ILIKE '%' || keyword || '%' OR P_Description ILIKE '%' || keyword || '%' $$ LANGUAGE sql;

-- News and blogs
CREATE FUNCTION Events_Add(E_Name text, E_Date timestamp, E_Desc text, E_Image text, E_BriefDesc text, E_ShowInHome boolean, E_Type int, E_Lang int)
RETURNS int AS $$
    INSERT INTO tbl_Events (E_Name, E_Date, E_Desc, E_Image, E_BriefDesc, E_ShowInHome, E_Type, E_Lang)
    VALUES (E_Name, E_Date, E_Desc, E_Image, E_BriefDesc, E_ShowInHome, E_Type, E_Lang) RETURNING E_ID $$ LANGUAGE sql;
CREATE FUNCTION Events_Update(E_ID int, E_Name text, E_Date timestamp, E_Desc text, E_BriefDesc text, E_ShowInHome boolean, E_Image text, E_Lang int)
RETURNS void AS $$
    UPDATE tbl_Events SET E_Name = Events_Update.E_Name, E_Date = Events_Update.E_Date, E_Desc = Events_Update.E_Desc,
        E_BriefDesc = Events_Update.E_BriefDesc, E_ShowInHome = Events_Update.E_ShowInHome, E_Image = Events_Update.E_Image,
        E_Lang = Events_Update.E_Lang
    WHERE tbl_Events.E_ID = Events_Update.E_ID $$ LANGUAGE sql;
CREATE FUNCTION Events_SelectAll(E_Type int, E_Lang int, E_ShowInHome boolean DEFAULT NULL) RETURNS SETOF tbl_Events AS $$
    SELECT * FROM tbl_Events WHERE tbl_Events.E_Type = Events_SelectAll.E_Type AND tbl_Events.E_Lang = Events_SelectAll.E_Lang
        AND (Events_SelectAll.E_ShowInHome IS NULL OR tbl_Events.E_ShowInHome = Events_SelectAll.E_ShowInHome)
    ORDER BY E_Date DESC, E_ID DESC $$ LANGUAGE sql;
CREATE FUNCTION GetNews() RETURNS SETOF tbl_Events AS $$
    SELECT * FROM tbl_Events WHERE E_Type = 1 AND E_ShowInHome ORDER BY E_Date DESC, E_ID DESC $$ LANGUAGE sql;

-- Comments
CREATE FUNCTION sp_Comments_Add(E_ID int, C_Name text, C_Text text, C_Active boolean) RETURNS void AS $$
    INSERT INTO tbl_Comments (E_ID, C_Name, C_Text, C_Active, C_Date) VALUES (E_ID, C_Name, C_Text, C_Active, now()) $$ LANGUAGE sql;
CREATE FUNCTION sp_Comments_SelectAll(E_ID int DEFAULT NULL, C_Active boolean DEFAULT NULL) RETURNS SETOF tbl_Comments AS $$
    SELECT * FROM tbl_Comments
    WHERE (sp_Comments_SelectAll.E_ID IS NULL OR tbl_Comments.E_ID = sp_Comments_SelectAll.E_ID)
        AND (sp_Comments_SelectAll.C_Active IS NULL OR tbl_Comments.C_Active = sp_Comments_SelectAll.C_Active)
    ORDER BY C_Date DESC, C_ID DESC $$ LANGUAGE sql;

-- Site pages and menu
CREATE FUNCTION sp_CompanyData_Add(CD_EDataTypeName text, CD_EDataTypeText text, CD_Image text) RETURNS void AS $$
    INSERT INTO E_CompanyData (CD_EDataTypeName, CD_EDataTypeText, CD_Image, CD_Parant, CD_Active, CD_Order)
    SELECT sp_CompanyData_Add.CD_EDataTypeName, sp_CompanyData_Add.CD_EDataTypeText, sp_CompanyData_Add.CD_Image, 0, true, coalesce(max(CD_Order), 0) + 1 FROM E_CompanyData WHERE CD_Parant = 0 $$ LANGUAGE sql;
CREATE FUNCTION E_CompanyData_Update(CD_ID int, CD_EDataTypeName text, CD_EDataTypeText text, CD_Image text) RETURNS void AS $$
    UPDATE E_CompanyData SET CD_EDataTypeName = E_CompanyData_Update.CD_EDataTypeName,
        CD_EDataTypeText = E_CompanyData_Update.CD_EDataTypeText, CD_Image = E_CompanyData_Update.CD_Image
    WHERE E_CompanyData.CD_ID = E_CompanyData_Update.CD_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_delete_static_page(id int) RETURNS void AS $$
    DELETE FROM E_CompanyData WHERE CD_ID = id $$ LANGUAGE sql;
CREATE FUNCTION E_CompanyData_SelectOne(CD_ID int) RETURNS SETOF E_CompanyData AS $$
    SELECT * FROM E_CompanyData WHERE E_CompanyData.CD_ID = E_CompanyData_SelectOne.CD_ID $$ LANGUAGE sql;
CREATE FUNCTION E_CompanyData_SelectAll(CD_Parant int) RETURNS SETOF E_CompanyData AS $$
    SELECT * FROM E_CompanyData WHERE E_CompanyData.CD_Parant = E_CompanyData_SelectAll.CD_Parant ORDER BY CD_Order, CD_ID $$ LANGUAGE sql;
CREATE FUNCTION select_sub_menu(id int) RETURNS SETOF E_CompanyData AS $$
    SELECT * FROM E_CompanyData WHERE CD_Parant = id AND CD_Active ORDER BY CD_Order, CD_ID $$ LANGUAGE sql;
CREATE FUNCTION SP_Menu_Move(ID int, Down boolean) RETURNS void AS $$
DECLARE
    page E_CompanyData;
    other E_CompanyData;
BEGIN
    SELECT * INTO page FROM E_CompanyData WHERE CD_ID = SP_Menu_Move.ID;
    IF Down THEN
        SELECT * INTO other FROM E_CompanyData WHERE CD_Parant = page.CD_Parant AND CD_Order > page.CD_Order ORDER BY CD_Order LIMIT 1;
    ELSE
        SELECT * INTO other FROM E_CompanyData WHERE CD_Parant = page.CD_Parant AND CD_Order < page.CD_Order ORDER BY CD_Order DESC LIMIT 1;
    END IF;
    IF other.CD_ID IS NOT NULL THEN
        UPDATE E_CompanyData SET CD_Order = other.CD_Order WHERE CD_ID = page.CD_ID;
        UPDATE E_CompanyData SET CD_Order = page.CD_Order WHERE CD_ID = other.CD_ID;
    END IF;
END $$ LANGUAGE plpgsql;

-- General data and contact messages
CREATE FUNCTION SP_General_Data_Save(GD_ID int, GD_Description text) RETURNS void AS $$
    INSERT INTO tbl_General_Data (GD_ID, GD_Description) VALUES (GD_ID, GD_Description)
    ON CONFLICT ON CONSTRAINT tbl_general_data_pkey DO UPDATE SET GD_Description = EXCLUDED.GD_Description $$ LANGUAGE sql;
CREATE FUNCTION SP_ContactUs_Save(CU_FullName text, CU_Email text, CU_Subject text, CU_Details text, CU_Type int) RETURNS void AS $$
    INSERT INTO tbl_ContactUs (CU_FullName, CU_Email, CU_Subject, CU_Details, CU_Type, CU_Date)
    VALUES (CU_FullName, CU_Email, CU_Subject, CU_Details, CU_Type, now()) $$ LANGUAGE sql;
CREATE FUNCTION SP_ContactUs_SelectAll(CU_Type int) RETURNS SETOF tbl_ContactUs AS $$
    SELECT * FROM tbl_ContactUs WHERE tbl_ContactUs.CU_Type = SP_ContactUs_SelectAll.CU_Type ORDER BY CU_Date DESC, CU_ID DESC $$ LANGUAGE sql;
CREATE FUNCTION SP_ContactUs_SelectOne(CU_ID int) RETURNS SETOF tbl_ContactUs AS $$
    SELECT * FROM tbl_ContactUs WHERE tbl_ContactUs.CU_ID = SP_ContactUs_SelectOne.CU_ID $$ LANGUAGE sql;
CREATE FUNCTION SP_ContactUs_Delete(CU_ID int) RETURNS void AS $$
    DELETE FROM tbl_ContactUs WHERE tbl_ContactUs.CU_ID = SP_ContactUs_Delete.CU_ID $$ LANGUAGE sql;

-- Partners (agencies)
CREATE FUNCTION add_agenciy(comp_name text, comp_image text, country text, comp_url text, comp_description text, comp_Famly int, E_Active boolean)
RETURNS void AS $$
    INSERT INTO tbl_AGENCIES (Company_Name, Company_Image, Company_Country, Company_url, Company_Description, FAMILY, E_Active)
    VALUES (comp_name, comp_image, country, comp_url, comp_description, comp_Famly, E_Active) $$ LANGUAGE sql;
CREATE FUNCTION update_agency(cid int, comp_name text, comp_image text, country text, comp_url text, comp_description text, comp_Famly int, E_Active boolean)
RETURNS void AS $$
    UPDATE tbl_AGENCIES SET Company_Name = comp_name, Company_Image = comp_image, Company_Country = country, Company_url = comp_url,
        Company_Description = comp_description, FAMILY = comp_Famly, E_Active = update_agency.E_Active
    WHERE Company_ID = cid $$ LANGUAGE sql;
CREATE FUNCTION Agenciey_Delete(CID int) RETURNS void AS $$
    DELETE FROM tbl_AGENCIES WHERE Company_ID = CID $$ LANGUAGE sql;
CREATE FUNCTION Agenciey_UpdateHome(Company_ID int, E_Active boolean) RETURNS void AS $$
    UPDATE tbl_AGENCIES SET E_Active = Agenciey_UpdateHome.E_Active WHERE tbl_AGENCIES.Company_ID = Agenciey_UpdateHome.Company_ID $$ LANGUAGE sql;
CREATE FUNCTION GetAGENCIESForhome() RETURNS SETOF tbl_AGENCIES AS $$
    SELECT * FROM tbl_AGENCIES WHERE E_Active ORDER BY Company_ID $$ LANGUAGE sql;
CREATE FUNCTION select_grid_agency(FAMILY int) RETURNS SETOF tbl_AGENCIES AS $$
    SELECT * FROM tbl_AGENCIES WHERE tbl_AGENCIES.FAMILY = select_grid_agency.FAMILY ORDER BY Company_ID $$ LANGUAGE sql;
CREATE FUNCTION selectoneag(ID int) RETURNS SETOF tbl_AGENCIES AS $$
    SELECT * FROM tbl_AGENCIES WHERE Company_ID = ID $$ LANGUAGE sql;
CREATE FUNCTION selectallagen() RETURNS SETOF tbl_AGENCIES AS $$
    SELECT * FROM tbl_AGENCIES ORDER BY Company_ID $$ LANGUAGE sql;

-- Clients (customers)
CREATE FUNCTION add_customer(customer_name text, customer_image text, customer_url text, customer_description text) RETURNS void AS $$
    INSERT INTO tb_Customers (Customer_Name, Customer_Image, Customer_url, Customer_Description)
    VALUES (add_customer.customer_name, add_customer.customer_image, add_customer.customer_url, add_customer.customer_description) $$ LANGUAGE sql;
CREATE FUNCTION customer_update(cid int, customer_name text, customer_image text, customer_url text, customer_description text) RETURNS void AS $$
    UPDATE tb_Customers SET Customer_Name = customer_update.customer_name, Customer_Image = customer_update.customer_image,
        Customer_url = customer_update.customer_url, Customer_Description = customer_update.customer_description
    WHERE Customer_ID = cid $$ LANGUAGE sql;
CREATE FUNCTION Customer_Delete(Customer_ID int) RETURNS void AS $$
    DELETE FROM tb_Customers WHERE tb_Customers.Customer_ID = Customer_Delete.Customer_ID $$ LANGUAGE sql;
CREATE FUNCTION select_one_customer(ID int) RETURNS SETOF tb_Customers AS $$
    SELECT * FROM tb_Customers WHERE Customer_ID = ID $$ LANGUAGE sql;
CREATE FUNCTION select_all_customer() RETURNS SETOF tb_Customers AS $$
    SELECT * FROM tb_Customers ORDER BY Customer_ID $$ LANGUAGE sql;

-- Products
CREATE VIEW ProductUser AS
    SELECT tb_Products.*, tbl_Category.C_EName, tbl_Category.C_AName FROM tb_Products LEFT JOIN tbl_Category ON tbl_Category.C_ID = tb_Products.C_ID;
CREATE FUNCTION SP_Category_SelectAll() RETURNS SETOF tbl_Category AS $$
    SELECT * FROM tbl_Category ORDER BY C_ID $$ LANGUAGE sql;
CREATE FUNCTION SP_Products_Save(P_Name text, C_ID int, P_Price text, P_Description text, P_Logo text, P_Lang int) RETURNS int AS $$
    INSERT INTO tb_Products (P_Name, C_ID, P_Price, P_Description, P_Logo, P_Lang)
    VALUES (P_Name, C_ID, P_Price, P_Description, P_Logo, P_Lang) RETURNING P_ID $$ LANGUAGE sql;
CREATE FUNCTION SP_Products_Update(P_ID int, P_Name text, C_ID int, P_Price text, P_Description text, P_Logo text, P_Lang int) RETURNS void AS $$
    UPDATE tb_Products SET P_Name = SP_Products_Update.P_Name, C_ID = SP_Products_Update.C_ID, P_Price = SP_Products_Update.P_Price,
        P_Description = SP_Products_Update.P_Description, P_Logo = SP_Products_Update.P_Logo, P_Lang = SP_Products_Update.P_Lang
    WHERE tb_Products.P_ID = SP_Products_Update.P_ID $$ LANGUAGE sql;
CREATE FUNCTION SP_Products_Selectall(P_Name text, P_Lang int, C_ID int DEFAULT NULL) RETURNS SETOF tb_Products AS $$
    SELECT * FROM tb_Products WHERE tb_Products.P_Name ILIKE SP_Products_Selectall.P_Name AND tb_Products.P_Lang = SP_Products_Selectall.P_Lang
        AND (SP_Products_Selectall.C_ID IS NULL OR tb_Products.C_ID = SP_Products_Selectall.C_ID)
    ORDER BY P_ID $$ LANGUAGE sql;
CREATE FUNCTION SP_Products_Selectall1(P_Lang int, C_ID text, page int, itemsperpage int, ORDERBY text) RETURNS SETOF tb_Products AS $$
DECLARE
    words text[] := regexp_split_to_array(trim(ORDERBY), '\s+');
BEGIN
    RETURN QUERY EXECUTE format('SELECT * FROM tb_Products WHERE P_Lang = $1 AND ($2 = ''tb_Products.C_ID'' OR C_ID::text = $2)'
        ' ORDER BY %I %s, P_ID LIMIT $3 OFFSET $4', lower(words[1]), CASE WHEN upper(words[2]) = 'DESC' THEN 'DESC' ELSE 'ASC' END)
        USING P_Lang, C_ID, itemsperpage, (page - 1) * itemsperpage;
END $$ LANGUAGE plpgsql;
CREATE FUNCTION GetProductsTotal(P_Lang int, C_ID int DEFAULT NULL) RETURNS bigint AS $$
    SELECT count(*) FROM tb_Products WHERE tb_Products.P_Lang = GetProductsTotal.P_Lang
        AND (GetProductsTotal.C_ID IS NULL OR tb_Products.C_ID = GetProductsTotal.C_ID) $$ LANGUAGE sql;
CREATE FUNCTION SP_ProductUser_SelectOne(P_ID int) RETURNS SETOF ProductUser AS $$
    SELECT * FROM ProductUser WHERE ProductUser.P_ID = SP_ProductUser_SelectOne.P_ID $$ LANGUAGE sql;
CREATE FUNCTION SP_Products_Delete(P_ID int) RETURNS SETOF text AS $$
    DELETE FROM tbl_ProductImages WHERE PI_ProductID = SP_Products_Delete.P_ID;
    DELETE FROM tb_Products WHERE tb_Products.P_ID = SP_Products_Delete.P_ID RETURNING P_Logo $$ LANGUAGE sql;
CREATE FUNCTION SP_ProductImages_Save(PI_ProductID int, PI_Image text) RETURNS void AS $$
    INSERT INTO tbl_ProductImages (PI_ProductID, PI_Image) VALUES (PI_ProductID, PI_Image) $$ LANGUAGE sql;
CREATE FUNCTION SP_ProductImages_SelectAll(PI_ProductID int) RETURNS SETOF tbl_ProductImages AS $$
    SELECT * FROM tbl_ProductImages WHERE tbl_ProductImages.PI_ProductID = SP_ProductImages_SelectAll.PI_ProductID ORDER BY PI_ID $$ LANGUAGE sql;
CREATE FUNCTION SP_ProductImages_Delete(PI_ID int) RETURNS void AS $$
    DELETE FROM tbl_ProductImages WHERE tbl_ProductImages.PI_ID = SP_ProductImages_Delete.PI_ID $$ LANGUAGE sql;

-- Image library
CREATE FUNCTION sp_Images_Add(IM_Description text, IM_File text, IG_ID int, InsertUserID int) RETURNS void AS $$
    INSERT INTO tbl_Images (IM_Description, IM_File, IG_ID, InsertUserID) VALUES (IM_Description, IM_File, IG_ID, InsertUserID) $$ LANGUAGE sql;
CREATE FUNCTION sp_Images_SelectAll(IM_Description text, IG_ID int DEFAULT NULL) RETURNS SETOF tbl_Images AS $$
    SELECT * FROM tbl_Images WHERE tbl_Images.IM_Description ILIKE '%' || sp_Images_SelectAll.IM_Description || '%'
        AND (sp_Images_SelectAll.IG_ID IS NULL OR tbl_Images.IG_ID = sp_Images_SelectAll.IG_ID)
    ORDER BY IM_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_Images_Delete(IM_ID int) RETURNS SETOF text AS $$
    DELETE FROM tbl_Images WHERE tbl_Images.IM_ID = sp_Images_Delete.IM_ID RETURNING IM_File $$ LANGUAGE sql;
CREATE FUNCTION sp_ImageCategory_Add(IG_Name text, InsertUserID int) RETURNS void AS $$
    INSERT INTO tbl_ImageCategory (IG_Name, InsertUserID) VALUES (IG_Name, InsertUserID) $$ LANGUAGE sql;
CREATE FUNCTION sp_ImageCategory_SelectAll() RETURNS SETOF tbl_ImageCategory AS $$
    SELECT * FROM tbl_ImageCategory ORDER BY IG_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_ImageCategory_Update(IG_ID int, IG_Name text, UpdateUserID int) RETURNS void AS $$
    UPDATE tbl_ImageCategory SET IG_Name = sp_ImageCategory_Update.IG_Name, UpdateUserID = sp_ImageCategory_Update.UpdateUserID
    WHERE tbl_ImageCategory.IG_ID = sp_ImageCategory_Update.IG_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_ImageCategory_Delete(IG_ID int) RETURNS text AS $$
    DELETE FROM tbl_ImageCategory WHERE tbl_ImageCategory.IG_ID = sp_ImageCategory_Delete.IG_ID
        AND NOT EXISTS (SELECT 1 FROM tbl_Images WHERE tbl_Images.IG_ID = sp_ImageCategory_Delete.IG_ID);
    SELECT CASE WHEN EXISTS (SELECT 1 FROM tbl_ImageCategory WHERE tbl_ImageCategory.IG_ID = sp_ImageCategory_Delete.IG_ID)
        THEN 'no' ELSE 'yes' END $$ LANGUAGE sql;

-- Branches
CREATE FUNCTION sp_Branches_SelectOne(id int) RETURNS SETOF tbl_Branches AS $$
    SELECT * FROM tbl_Branches WHERE tbl_Branches.id = sp_Branches_SelectOne.id $$ LANGUAGE sql;
CREATE FUNCTION sp_Branches_Update(id int, AName text, EName text, AAdress text, EAdress text, Tel text, Mob text) RETURNS void AS $$
    UPDATE tbl_Branches SET AName = sp_Branches_Update.AName, EName = sp_Branches_Update.EName, AAdress = sp_Branches_Update.AAdress,
        EAdress = sp_Branches_Update.EAdress, Tel = sp_Branches_Update.Tel, Mob = sp_Branches_Update.Mob
    WHERE tbl_Branches.id = sp_Branches_Update.id $$ LANGUAGE sql;

-- Photo gallery
CREATE FUNCTION sp_GallaryType_Add(GT_Image text, GT_EName text) RETURNS void AS $$
    INSERT INTO tbl_GallaryType (GT_Image, GT_EName) VALUES (GT_Image, GT_EName) $$ LANGUAGE sql;
CREATE FUNCTION sp_GallaryType_SelectAll() RETURNS SETOF tbl_GallaryType AS $$
    SELECT * FROM tbl_GallaryType ORDER BY GT_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_GallaryType_SelectOne(GT_ID int) RETURNS SETOF tbl_GallaryType AS $$
    SELECT * FROM tbl_GallaryType WHERE tbl_GallaryType.GT_ID = sp_GallaryType_SelectOne.GT_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_GallaryType_Update(GT_ID int, GT_Name text) RETURNS void AS $$
    UPDATE tbl_GallaryType SET GT_EName = GT_Name WHERE tbl_GallaryType.GT_ID = sp_GallaryType_Update.GT_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_GallaryType_Delete(GT_ID int) RETURNS void AS $$
    DELETE FROM tbl_Gallery WHERE tbl_Gallery.GT_ID = sp_GallaryType_Delete.GT_ID;
    DELETE FROM tbl_GallaryType WHERE tbl_GallaryType.GT_ID = sp_GallaryType_Delete.GT_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_Gallery_add(GT_ID int, G_Image text, G_EName text) RETURNS void AS $$
    INSERT INTO tbl_Gallery (GT_ID, G_Image, G_EName) VALUES (GT_ID, G_Image, G_EName) $$ LANGUAGE sql;
CREATE FUNCTION sp_Gallery_SelectAll(GT_ID int) RETURNS SETOF tbl_Gallery AS $$
    SELECT * FROM tbl_Gallery WHERE tbl_Gallery.GT_ID = sp_Gallery_SelectAll.GT_ID ORDER BY G_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_Gallery_Delete(G_ID int) RETURNS void AS $$
    DELETE FROM tbl_Gallery WHERE tbl_Gallery.G_ID = sp_Gallery_Delete.G_ID $$ LANGUAGE sql;

-- Videos
CREATE FUNCTION sp_Vidio_Add(V_Link text, V_EName text) RETURNS void AS $$
    INSERT INTO tbl_Vidio (V_Link, V_EName) VALUES (V_Link, V_EName) $$ LANGUAGE sql;
CREATE FUNCTION sp_Vidio_SelectAll() RETURNS SETOF tbl_Vidio AS $$
    SELECT * FROM tbl_Vidio ORDER BY V_ID DESC $$ LANGUAGE sql;
CREATE FUNCTION sp_Vidio_SelectOne(V_ID int) RETURNS SETOF tbl_Vidio AS $$
    SELECT * FROM tbl_Vidio WHERE tbl_Vidio.V_ID = sp_Vidio_SelectOne.V_ID $$ LANGUAGE sql;
CREATE FUNCTION sp_Vidio_Delete(V_ID int) RETURNS void AS $$
    DELETE FROM tbl_Vidio WHERE tbl_Vidio.V_ID = sp_Vidio_Delete.V_ID $$ LANGUAGE sql;
