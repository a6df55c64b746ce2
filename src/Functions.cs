/*
 * Data access and image-upload helper for a site's admin and public pages. Each public method runs
 * one stored procedure or SQL statement and returns a DataTable, a single DataRow, a scalar turned
 * into a string or int, or nothing. All methods share the instance's single SqlConnection field:
 * command-based methods open it, execute and close it, while adapter-based methods let
 * SqlDataAdapter.Fill open and close it. For uploads, imgValid checks a FileUpload, names the file
 * with a GUID and passes the bytes to one of four resize routines, each writing a small copy and a
 * BigThumb copy to disk. Two XML writers rebuild photo-list files from the agency and customer
 * tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Web;

/// <summary>
/// The only state is the connection field, so calls on one instance must never overlap. Each Open
/// needs that connection to be closed first, and a second caller would find it already open.
/// </summary>
public class Functions
{
    /// <summary>
    /// The connection string is looked up by the name "dorvofen" when the instance is built; if no
    /// entry has that name, the indexer returns null and construction throws. Calling Open on a
    /// SqlConnection that is already open throws InvalidOperationException. That is why every
    /// command method closes it before returning.
    /// </summary>
    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["dorvofen"].ToString());

    /// <summary>
    /// Returns every row that getHomeAds yields. Fill opens the closed connection itself and closes
    /// it again afterwards, which is why the adapter-based methods in this class never call Open or
    /// Close.
    /// </summary>
    public DataTable getHomeAds()
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("getHomeAds", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.Fill(dt);

        return dt;
    }
    public DataTable getAds(string id)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("getAds", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;

        // When id is null or empty, @id is left off entirely, so the procedure runs with however
        // it treats a missing @id. Otherwise id must parse as an int: "12" is sent as 12, while
        // "abc" makes Convert.ToInt32 throw FormatException before any query runs.
        if (!string.IsNullOrEmpty(id))
        {
            da.SelectCommand.Parameters.AddWithValue("@id", Convert.ToInt32(id));
        }

        da.Fill(dt);

        return dt;
    } 
    
    /// <summary>
    /// Inserts one ad with the image name and URL exactly as given. Nothing is returned, so a
    /// caller that needs the new row's key has to query for it afterwards.
    /// </summary>
    public void InsertAds(string Image, string Url)
    {
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "InsertAds";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@image", Image);
        cmd.Parameters.AddWithValue("@url", Url); 
        cmd.Connection = conn;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// id arrives as a string and AddWithValue sends it as text, so SQL Server converts it to the
    /// procedure's parameter type at run time. A non-numeric id therefore fails during
    /// ExecuteNonQuery rather than in this method.
    /// </summary>
    public void updateAds(string id, string Image, string Url)
    {
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "updateAds";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@image", Image);
        cmd.Parameters.AddWithValue("@url", Url);
        cmd.Parameters.AddWithValue("@id", id);
        cmd.Connection = conn;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Deletes the ad whose key matches id through the DeleteAds procedure; no result is read back.
    /// </summary>
    public void DeleteAds(int id)
    {
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "DeleteAds";
        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@id", id);

        cmd.Connection= conn;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// The keyword is sent unchanged, so any wildcard matching is left to the procedure, unlike
    /// SP_Products_Selectall, which adds the percent signs itself.
    /// </summary>
    public DataTable search_all(string keyword)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("search_all", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@keyword", keyword);

        da.Fill(dt);

        return dt;
    }

    /// <summary>
    /// Returns the first row only; when no row matches ID, the table is empty and Rows[0] throws
    /// IndexOutOfRangeException, so callers must pass an existing key.
    /// </summary>
    public DataRow select_one_flash(int ID)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("select_one_flash", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@id", ID);

        da.Fill(dt);

        return dt.Rows[0];
    }

    // partners
    //start of agencies

    public void write_agency_xml_file(int Etype)
    {
        // Rebuilds an XML photo list from tbl_AGENCIES rows whose FAMILY equals Etype and whose
        // Company_url is not an empty string. Creating the XmlTextWriter on a path replaces any
        // existing file, so each call rewrites the list from scratch instead of appending to it.
        XmlTextWriter xtw;
        // Etype 1 and 2 write AGENCIES1.xml and AGENCIES2.xml in the site root; every other value
        // writes AGENCIES3.xml, while the query below still filters on that exact Etype value.
        if (Etype == 1)
            xtw = new XmlTextWriter(HttpContext.Current.Server.MapPath("~/AGENCIES1.xml"), null);
        else if (Etype == 2)
            xtw = new XmlTextWriter(HttpContext.Current.Server.MapPath("~/AGENCIES2.xml"), null);
        else
            xtw = new XmlTextWriter(HttpContext.Current.Server.MapPath("~/AGENCIES3.xml"), null);

        // Output is indented six spaces per level with namespace handling off; the null encoding
        // given to the constructor makes the writer emit UTF-8.
        xtw.Formatting = Formatting.Indented;
        xtw.Indentation = 6;
        xtw.Namespaces = false;
        xtw.Flush();
        // The XML declaration comes first, then photos opens as the single root that every photo
        // element is nested in; it is closed only after the reader loop ends.
        xtw.WriteStartDocument();
        xtw.WriteStartElement("", "photos", "");
        // Because the query uses select *, the loop reads columns by position, not by name. The
        // output depends on tbl_AGENCIES keeping its column order: 0 title, 1 country, 2
        // description, 4 image file and 5 site address.
        SqlCommand cmd = new SqlCommand(" select * from tbl_AGENCIES where FAMILY=" + Etype + "and Company_url <>''", conn);
        conn.Open();
        SqlDataReader dr1 = cmd.ExecuteReader();
        // i numbers the photo elements 0, 1, 2 and so on in read order; it is a position within
        // this file, not a database key, and restarts at 0 on every rebuild.
        int i = 0;
        while (dr1.Read())
        {
            xtw.WriteStartElement("", "photo", "");
            // Add an ID Elemnet
            xtw.WriteStartElement("", "id", "");
            xtw.WriteString("" + i);
            xtw.WriteEndElement();
            // Add an image thumbnail Elemnet
            xtw.WriteStartElement("", "thumbnail", "");
            // The thumbnail path is relative to the page that loads the XML. An image column of
            // "a.jpg" becomes "../uploadImages/a.jpg", while the filename element just below holds
            // "a.jpg" alone.
            xtw.WriteString("../uploadImages/" + dr1[4].ToString());
            xtw.WriteEndElement();
            // Add an image filename Elemnet
            xtw.WriteStartElement("", "filename", "");
            xtw.WriteString(dr1[4].ToString());
            xtw.WriteEndElement();
            // Add Image title Element
            xtw.WriteStartElement("", "title", "");
            xtw.WriteString(dr1[0].ToString());
            xtw.WriteEndElement();
            // Add country Element
            xtw.WriteStartElement("", "country", "");
            xtw.WriteString(dr1[1].ToString());
            xtw.WriteEndElement();
            // Add Image description Element
            xtw.WriteStartElement("", "description", "");
            xtw.WriteString(dr1[2].ToString());
            xtw.WriteEndElement();
            // Add url Element
            xtw.WriteStartElement("", "urli", "");
            xtw.WriteString("http://www." + dr1[5].ToString() + "");
            xtw.WriteEndElement();
            xtw.WriteEndElement();
            i = i + 1;
        }
        // The reader is closed before the connection, and the root element is ended before the
        // final flush and close, so the file on disk is a complete, well-formed document.
        dr1.Close();
        conn.Close();
        xtw.WriteEndElement();
        xtw.Flush();
        xtw.Close();

    }

    // partners
    //end of agencies
    // clients
    //start of customers

    public void write_customers_xml_file()
    {
        // Same layout as the agency file, but built from every row of tb_Customers into
        // CUSTOMERS.xml, with no filter and no country element. The file is replaced on each call.
        XmlTextWriter xtw;
        xtw = new XmlTextWriter(HttpContext.Current.Server.MapPath("~/CUSTOMERS.xml"), null);

        xtw.Formatting = Formatting.Indented;
        xtw.Indentation = 6;
        xtw.Namespaces = false;
        xtw.Flush();
        xtw.WriteStartDocument();
        xtw.WriteStartElement("", "photos", "");
        SqlCommand cmd = new SqlCommand("select * from tb_Customers", conn);
        conn.Open();
        SqlDataReader dr1 = cmd.ExecuteReader();
        int i = 0;
        while (dr1.Read())
        {
            xtw.WriteStartElement("", "photo", "");
            xtw.WriteStartElement("", "id", "");
            // ids again count from 0 in read order. Columns are read by position: 1 title, 2
            // description, 3 image file and 4 link.
            xtw.WriteString("" + i);
            xtw.WriteEndElement();
            // Add an image thumbnail Elemnet
            xtw.WriteStartElement("", "thumbnail", "");
            xtw.WriteString("../uploadImages/" + dr1[3].ToString());
            xtw.WriteEndElement();
            // Add an image filename Elemnet
            xtw.WriteStartElement("", "filename", "");
            xtw.WriteString(dr1[3].ToString());
            xtw.WriteEndElement();
            // Add Image title Element
            xtw.WriteStartElement("", "title", "");
            xtw.WriteString(dr1[1].ToString());
            xtw.WriteEndElement();
            xtw.WriteStartElement("", "description", "");
            xtw.WriteString(dr1[2].ToString());
            xtw.WriteEndElement();
            // Add url Element
            xtw.WriteStartElement("", "urli", "");
            // Unlike the agency file, the link column is written exactly as stored, with no scheme
            // or www prefix added.
            xtw.WriteString(dr1[4].ToString());
            xtw.WriteEndElement();
            xtw.WriteEndElement();
            i = i + 1;
        }
        dr1.Close();
        conn.Close();
        xtw.WriteEndElement();
        xtw.Flush();
        xtw.Close();

    }

    /// <summary>
    /// Returns the first matching customer row; an unknown ID leaves the table empty and Rows[0]
    /// throws IndexOutOfRangeException.
    /// </summary>
    public DataRow select_one_customer(int ID)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("select_one_customer", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@ID", ID);

        da.Fill(dt);
        return dt.Rows[0];
    }

    public void Customer_Delete(int ID)
    {
        // The delete runs through ExecuteReader. conn.Close also ends the reader that call
        // returns, which leaves the connection free for the next Open.
        SqlCommand cmd = new SqlCommand("Customer_Delete", conn);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@Customer_ID", ID);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        conn.Close();
    }

    /// <summary>
    /// Returns all customer rows as select_all_customer gives them, opened and closed by Fill.
    /// </summary>
    public DataTable select_all_customer()
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("select_all_customer", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.Fill(dt);

        return dt;
    }

    /// <summary>
    /// Returns the agency rows chosen for the home page by GetAGENCIESForhome.
    /// </summary>
    public DataTable GetAGENCIESForhome()
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("GetAGENCIESForhome", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.Fill(dt);

        return dt;
    }

    /// <summary>
    /// Returns the news rows produced by GetNews, with no filtering done here.
    /// </summary>
    public DataTable GetNews()
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("GetNews", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.Fill(dt);

        return dt;
    }

    public void customer_update(int ID, string customer_name, string IM_File, string customer_desc, string customer_url)
    {

        SqlCommand cmd = new SqlCommand("customer_update", conn);

        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@cid", ID);
        cmd.Parameters.AddWithValue("@customer_name", customer_name);
        cmd.Parameters.AddWithValue("@customer_image", IM_File);
        cmd.Parameters.AddWithValue("@customer_url", customer_url);
        cmd.Parameters.AddWithValue("@customer_description", customer_desc);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Same fields as customer_update without the key, so the procedure assigns the new customer's
    /// id; nothing is returned to the caller.
    /// </summary>
    public void add_customer(string customer_name, string IM_File, string customer_desc, string customer_url)
    {
        SqlCommand cmd = new SqlCommand("add_customer", conn);

        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@customer_name", customer_name);
        cmd.Parameters.AddWithValue("@customer_image", IM_File);
        cmd.Parameters.AddWithValue("@customer_url", customer_url);
        cmd.Parameters.AddWithValue("@customer_description", customer_desc);


        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// ExecuteScalar returns count(*) as an object, which is turned into an int through its string
    /// form. An empty table gives 0.
    /// </summary>
    public int Total_Customers()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tb_Customers", conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }

    public int Total_Ads()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tbl_ads", conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }

    /// <summary>
    /// Runs select_grid_agency, whose name differs from this method's, filtered to one agency
    /// FAMILY value.
    /// </summary>
    public DataTable sp_Grid_SelectAll(int FAMILY)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("select_grid_agency", conn);
        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@FAMILY", FAMILY);

        da.Fill(dt);

        return dt;
    }

    /// <summary>
    /// Counts every agency row regardless of FAMILY or active flag.
    /// </summary>
    public int Total_Agencies()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tbl_AGENCIES", conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }

    /// <summary>
    /// Updates the agency with key ID, including its family number and the E_Active value, which is
    /// passed as text.
    /// </summary>
    public void update_agency(int ID, string comp_name, string IM_File, string comp_country, string comp_desc, string comp_url, int Famly, string E_Active)
    {
        SqlCommand cmd = new SqlCommand("update_agency", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@cid", ID);
        cmd.Parameters.AddWithValue("@comp_name", comp_name);
        cmd.Parameters.AddWithValue("@comp_image", IM_File);
        cmd.Parameters.AddWithValue("@country", comp_country);
        cmd.Parameters.AddWithValue("@comp_url", comp_url);
        cmd.Parameters.AddWithValue("@comp_description", comp_desc);
        cmd.Parameters.AddWithValue("@comp_Famly", Famly);
        cmd.Parameters.AddWithValue("@E_Active", E_Active);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Inserts an agency with the same fields as update_agency except the key; the procedure's own
    /// spelling add_agenciy is the name used.
    /// </summary>
    public void add_agenciy(string comp_name, string IM_File, string comp_country, string comp_desc, string comp_url, int Famly, string E_Active)
    {
        SqlCommand cmd = new SqlCommand("add_agenciy", conn);

        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@comp_name", comp_name);
        cmd.Parameters.AddWithValue("@comp_image", IM_File);
        cmd.Parameters.AddWithValue("@country", comp_country);
        cmd.Parameters.AddWithValue("@comp_url", comp_url);
        cmd.Parameters.AddWithValue("@comp_description", comp_desc);
        cmd.Parameters.AddWithValue("@comp_Famly", Famly);
        cmd.Parameters.AddWithValue("@E_Active", E_Active);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public void Agenciey_Delete(int ID)
    {
        // As in Customer_Delete, the reader from ExecuteReader is ended when conn.Close runs, so
        // the connection can be reopened.
        SqlCommand cmd = new SqlCommand("Agenciey_Delete", conn);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@CID", ID);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        conn.Close();
    }

    /// <summary>
    /// Sets the E_Active value of one agency, addressed by Company_ID passed as text.
    /// </summary>
    public void Agenciey_UpdateHome(string Company_ID, string E_Active)
    {
        SqlCommand cmd = new SqlCommand("Agenciey_UpdateHome", conn);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@Company_ID", Company_ID);
        cmd.Parameters.AddWithValue("@E_Active", E_Active);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Returns the file name to store for an upload, or "noCover.jpg" when nothing usable was
    /// posted. myPath is the physical folder the copies go into, and BigThumbWidth and ThumbWidth
    /// are handed on to the chosen resize routine.
    /// </summary>
    public string imgValid(FileUpload img, int BigThumbWidth, int ThumbWidth, string myPath, int gallery)
    {
        byte[] imgData = null;
        // An empty FileName means no file was chosen, which goes straight to the "noCover.jpg"
        // result.
        if (img.FileName != "")
        {
            string f = img.FileName;
            string[] FileArr;
            // The extension is the text after the last dot. "photo.final.PNG" gives "PNG",
            // accepted once lowercased; "photo" has no dot, so the whole name becomes the
            // extension and is rejected.
            FileArr = f.Split('.');
            string ext = FileArr[FileArr.Length - 1];

            if (ext.ToLower() == "jpeg" || ext.ToLower() == "gif" || ext.ToLower() == "jpg" || ext.ToLower() == "png" || ext.ToLower() == "gif" || ext.ToLower() == "bmp")
            {

                // Both checks must pass: the extension taken from the client's file name and a
                // posted content type containing "image". Failing either returns "noCover.jpg"
                // without writing anything.
                if (img.PostedFile.ContentType.Contains("image"))
                {
                    // The buffer is sized from ContentLength, and the whole upload is held in
                    // memory before any image is decoded.
                    imgData = new byte[img.PostedFile.ContentLength];
                    img.PostedFile.InputStream.Read(imgData, 0, imgData.Length);
                    // A fresh GUID plus the original extension keeps two uploads named photo.jpg
                    // from overwriting each other. The routines below always encode JPEG, whatever
                    // the extension in the name.
                    string imgName = Guid.NewGuid().ToString() + "." + ext;
                    // gallery selects the routine: 0 uploadImage, 1 uploadImage_agency, 2
                    // uploadImage_Gallery and 3 uploadImage_clients. Any other value writes no
                    // file, yet the new name is still returned.
                    if (gallery == 0)
                    {
                        uploadImage(imgData, imgName, myPath, BigThumbWidth, ThumbWidth);
                    }

                    if (gallery == 1)
                    {
                        uploadImage_agency(imgData, imgName, myPath, BigThumbWidth, ThumbWidth);
                    }

                    if (gallery == 3)
                    {
                        uploadImage_clients(imgData, imgName, myPath, BigThumbWidth, ThumbWidth);
                    }

                    if (gallery == 2)
                    {
                        uploadImage_Gallery(imgData, imgName, myPath, BigThumbWidth, ThumbWidth);
                    }

                    return imgName;
                }
                else
                {
                    return "noCover.jpg";
                }
            }
            else
            {
                return "noCover.jpg";
            }
        }
        else
        {
            return "noCover.jpg";
        }
    }

    /// <summary>
    /// Decodes the bytes and writes two JPEGs. A 100 by 100 copy goes at path plus imageName, and
    /// the original pixels, re-encoded, go in the BigThumb subfolder. The small size is fixed here,
    /// so non-square images are stretched to fit.
    /// </summary>
    public void uploadImage_agency(byte[] imgBytes, string imageName, string path, int bigWidth, int smallWidth)
    {
        MemoryStream ms = new MemoryStream(imgBytes);
        System.Drawing.Image imgPhoto = System.Drawing.Image.FromStream(ms);

        System.Drawing.Image bmp = new Bitmap(100, 100);
        Graphics graph = Graphics.FromImage(bmp);

        // High-quality compositing, smoothing and bicubic interpolation are set on the Graphics
        // before DrawImage, since they only affect drawing done after they are set.
        graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

        Rectangle rect = new Rectangle(0, 0, 100, 100);
        graph.DrawImage(imgPhoto, rect);

        // imageName is appended straight to path for the small copy, so path must already end with
        // a separator; the large copy inserts "/BigThumb/" between them.
        bmp.Save(path + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
        imgPhoto.Save(path + "/BigThumb/" + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
        // Disposing the Graphics and both images releases their GDI+ handles; the same order is
        // used in every resize routine.
        graph.Dispose();
        bmp.Dispose();
        imgPhoto.Dispose();
    }

    /// <summary>
    /// Writes a 350 by 120 copy into BigThumb and a 100 by 100 copy at path plus imageName. Both
    /// are fixed sizes, so the aspect ratio is not kept.
    /// </summary>
    public void uploadImage_clients(byte[] imgBytes, string imageName, string path, int bigWidth, int smallWidth)
    {
        MemoryStream ms = new MemoryStream(imgBytes);
        System.Drawing.Image imgPhoto = System.Drawing.Image.FromStream(ms);

        System.Drawing.Image bmp = new System.Drawing.Bitmap(350, 120);
        Graphics graph = Graphics.FromImage(bmp);

        graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, 350, 120);
        graph.DrawImage(imgPhoto, rect);

        bmp.Save(path + "/BigThumb/" + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
        graph.Dispose();
        bmp.Dispose();

        // The variables are reused after the first pair is disposed; the small copy is drawn again
        // from the decoded original, not from the 350 by 120 result.
        bmp = new System.Drawing.Bitmap(100, 100);
        graph = Graphics.FromImage(bmp);

        graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

        rect = new Rectangle(0, 0, 100, 100);
        graph.DrawImage(imgPhoto, rect);

        bmp.Save(path + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
        graph.Dispose();
        bmp.Dispose();
        imgPhoto.Dispose();
    }

    /// <summary>
    /// Chooses among three cases by the decoded width, keeping the aspect ratio. With bigWidth 800
    /// and smallWidth 200: 1600 wide gets both copies resized, 500 wide keeps the original as the
    /// big copy, and 150 wide keeps the original for both.
    /// </summary>
    public void uploadImage(byte[] imgBytes, string imageName, string path, int bigWidth, int smallWidth)
    {
        MemoryStream ms = new MemoryStream(imgBytes);
        System.Drawing.Image imgPhoto = System.Drawing.Image.FromStream(ms);

        // A width equal to bigWidth also takes this branch, which then redraws at the same size
        // instead of saving the original.
        if (imgPhoto.Width >= bigWidth)
        {
            // The height is scaled with integer arithmetic, multiplying before dividing. A 1600 by
            // 1200 photo with bigWidth 800 gives 1200 * 800 / 1600 = 600, and with smallWidth 200
            // the small copy is 200 by 150; fractions are truncated.
            System.Drawing.Image bmp = new Bitmap(bigWidth, imgPhoto.Height * bigWidth / imgPhoto.Width);
            Graphics graph = Graphics.FromImage(bmp);

            graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            Rectangle rect = new Rectangle(0, 0, bigWidth, imgPhoto.Height * bigWidth / imgPhoto.Width);
            graph.DrawImage(imgPhoto, rect);

            bmp.Save(path + "/BigThumb/" + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            graph.Dispose();
            bmp.Dispose();

            bmp = new Bitmap(smallWidth, imgPhoto.Height * smallWidth / imgPhoto.Width);
            graph = Graphics.FromImage(bmp);

            graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            rect = new Rectangle(0, 0, smallWidth, imgPhoto.Height * smallWidth / imgPhoto.Width);
            graph.DrawImage(imgPhoto, rect);

            bmp.Save(path + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            graph.Dispose();
            bmp.Dispose();
            imgPhoto.Dispose();
        }
        else if (imgPhoto.Width > smallWidth)
        {
            // Width above smallWidth but below bigWidth: the original goes into BigThumb unchanged
            // in size. For 500 by 300 with smallWidth 200, the small copy is 300 * 200 / 500 = 120
            // high.
            imgPhoto.Save(path + "/BigThumb/" + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);

            System.Drawing.Image bmp = new Bitmap(smallWidth, imgPhoto.Height * smallWidth / imgPhoto.Width);
            Graphics graph = Graphics.FromImage(bmp);

            graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            Rectangle rect = new Rectangle(0, 0, smallWidth, imgPhoto.Height * smallWidth / imgPhoto.Width);
            graph.DrawImage(imgPhoto, rect);

            bmp.Save(path + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            graph.Dispose();
            bmp.Dispose();
            imgPhoto.Dispose();
        }
        else
        {
            // Width at or below smallWidth: no resizing at all, and the same original image is
            // saved as JPEG to both locations.
            imgPhoto.Save(path + "/BigThumb/" + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            imgPhoto.Save(path + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            imgPhoto.Dispose();
        }
    }

    /// <summary>
    /// Same three width cases as uploadImage, but sizes are fixed. The large copy is bigWidth by
    /// 290 whatever the aspect ratio, and every small copy is 100 by 100.
    /// </summary>
    public void uploadImage_Gallery(byte[] imgBytes, string imageName, string path, int bigWidth, int smallWidth)
    {
        MemoryStream ms = new MemoryStream(imgBytes);
        System.Drawing.Image imgPhoto = System.Drawing.Image.FromStream(ms);

        if (imgPhoto.Width >= bigWidth)
        {
            // A 1600 by 1200 photo with bigWidth 800 becomes 800 by 290, so the height is not
            // derived from the original's proportions.
            System.Drawing.Image bmp = new Bitmap(bigWidth, 290);
            Graphics graph = Graphics.FromImage(bmp);

            graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            Rectangle rect = new Rectangle(0, 0, bigWidth, 290);
            graph.DrawImage(imgPhoto, rect);

            bmp.Save(path + "/BigThumb/" + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            graph.Dispose();
            bmp.Dispose();

            bmp = new Bitmap(100, 100);
            graph = Graphics.FromImage(bmp);

            graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            rect = new Rectangle(0, 0, 100, 100);
            graph.DrawImage(imgPhoto, rect);

            bmp.Save(path + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            graph.Dispose();
            bmp.Dispose();
            imgPhoto.Dispose();
        }
        else if (imgPhoto.Width > smallWidth)
        {
            // Between the two widths, the original is kept as the large copy and only the 100 by
            // 100 small copy is drawn.
            imgPhoto.Save(path + "/BigThumb/" + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);

            System.Drawing.Image bmp = new Bitmap(100, 100);
            Graphics graph = Graphics.FromImage(bmp);

            graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            Rectangle rect = new Rectangle(0, 0, 100, 100);
            graph.DrawImage(imgPhoto, rect);

            bmp.Save(path + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            graph.Dispose();
            bmp.Dispose();
            imgPhoto.Dispose();
        }
        else
        {
            // At or below smallWidth, the original is saved unchanged to both paths, so the small
            // copy can be wider than 100 pixels here.
            imgPhoto.Save(path + "/BigThumb/" + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            imgPhoto.Save(path + imageName, System.Drawing.Imaging.ImageFormat.Jpeg);
            imgPhoto.Dispose();
        }
    }

    /// <summary>
    /// Adds an image record; IG_ID and InsertUserID arrive as text and are converted by SQL Server
    /// to the procedure's parameter types.
    /// </summary>
    public void sp_Images_Add(string IM_Description, string IM_File, string IG_ID, string InsertUserID)
    {

        SqlCommand cmd = new SqlCommand("sp_Images_Add", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@IM_Description", IM_Description);
        cmd.Parameters.AddWithValue("@IM_File", IM_File);
        cmd.Parameters.AddWithValue("@IG_ID", IG_ID);
        cmd.Parameters.AddWithValue("@InsertUserID", InsertUserID);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public DataTable sp_Images_SelectAll(string IM_Description, int IG_ID)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_Images_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@IM_Description", IM_Description);
        if (IG_ID != -1)
        {
            da.SelectCommand.Parameters.AddWithValue("@IG_ID", IG_ID);
        }
        da.Fill(dt);

        return dt;
    }

    public string sp_Images_Delete(string IM_ID)
    {
        // Returns the first column of the first row the procedure gives back, or "no" when it
        // returns no row; what that value means is set by the procedure.
        string result = "no";
        SqlCommand cmd = new SqlCommand("sp_Images_Delete", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@IM_ID", IM_ID);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            result = dr[0].ToString();
        }
        dr.Close();
        conn.Close();

        return result;
    }

    /// <summary>
    /// Creates an image category with the given name and the id of the user adding it.
    /// </summary>
    public void sp_ImageCategory_Add(string IG_Name, string InsertUserID)
    {
        SqlCommand cmd = new SqlCommand("sp_ImageCategory_Add", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@IG_Name", IG_Name);
        cmd.Parameters.AddWithValue("@InsertUserID", InsertUserID);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Returns all image categories as sp_ImageCategory_SelectAll lists them.
    /// </summary>
    public DataTable sp_ImageCategory_SelectAll()
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_ImageCategory_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;

        da.Fill(dt);

        return dt;
    }

    public string sp_ImageCategory_Delete(int IG_ID)
    {
        // Same pattern as sp_Images_Delete: "no" unless the procedure returns a row, in which case
        // its first column comes back as text.
        string result = "no";
        SqlCommand cmd = new SqlCommand("sp_ImageCategory_Delete", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@IG_ID", IG_ID);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            result = dr[0].ToString();
        }
        dr.Close();
        conn.Close();

        return result;
    }

    /// <summary>
    /// Renames category IG_ID and records the id of the user making the change.
    /// </summary>
    public void sp_ImageCategory_Update(int IG_ID, string IG_Name, string UpdateUserID)
    {
        SqlCommand cmd = new SqlCommand("sp_ImageCategory_Update", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@IG_ID", IG_ID);
        cmd.Parameters.AddWithValue("@IG_Name", IG_Name);
        cmd.Parameters.AddWithValue("@UpdateUserID", UpdateUserID);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Returns the first agency row for ID; an unknown ID makes Rows[0] throw.
    /// </summary>
    public DataRow selectoneag(int ID)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("selectoneag", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@ID", ID);

        da.Fill(dt);

        return dt.Rows[0];
    }
    //start of E_CompanyData
    public DataRow E_CompanyData_SelectOne(int CD_ID)
    {
        // Returns one E_CompanyData row by CD_ID, throwing IndexOutOfRangeException when none
        // exists.
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("E_CompanyData_SelectOne", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@CD_ID", CD_ID);

        da.Fill(dt);

        return dt.Rows[0];
    }

    /// <summary>
    /// Returns every agency row as selectallagen provides them.
    /// </summary>
    public DataTable selectallagen()
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("selectallagen", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.Fill(dt);

        return dt;
    }

    /// <summary>
    /// Returns the E_CompanyData entries whose parent is CD_Parant, as filtered by the procedure.
    /// </summary>
    public DataTable E_CompanyData_SelectAll(int CD_Parant)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("E_CompanyData_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@CD_Parant", CD_Parant);

        da.Fill(dt);

        return dt;
    }

    /// <summary>
    /// Returns the sub-menu rows for id as select_sub_menu defines them.
    /// </summary>
    public DataTable select_sub_menu(int id)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("select_sub_menu", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@id", id);


        da.Fill(dt);

        return dt;
    }

    /// <summary>
    /// Overwrites the name, text and image name of entry CD_ID in one call, so callers pass the
    /// current image name to keep it.
    /// </summary>
    public void E_CompanyData_Update(int CD_ID, string CD_EDataTypeName, string CD_EDataTypeText, string CD_Image)
    {
        SqlCommand cmd = new SqlCommand("E_CompanyData_Update", conn);

        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@CD_ID", CD_ID);
        cmd.Parameters.AddWithValue("@CD_EDataTypeName", CD_EDataTypeName);
        cmd.Parameters.AddWithValue("@CD_EDataTypeText", CD_EDataTypeText);
        cmd.Parameters.AddWithValue("@CD_Image", CD_Image);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    public void E_CompanyData_DeleteImage(int CD_ID)
    {
        // Only clears the CD_Image column to an empty string. This method does not touch any image
        // file on disk; CD_ID is an int placed directly into the statement text.
        SqlCommand cmd = new SqlCommand("update E_CompanyData set CD_Image='' where CD_ID=" + CD_ID, conn);
        cmd.CommandType = CommandType.Text;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }


    public void sp_delete_static_page(string CT_ID)
    {
        SqlCommand cmd = new SqlCommand("sp_delete_static_page", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@id", CT_ID);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    /// <summary>
    /// Down is sent as a bit, true or false; which neighbour the entry swaps with is decided inside
    /// SP_Menu_Move.
    /// </summary>
    public void SP_Menu_Move(int ID, bool Down)
    {
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "SP_Menu_Move";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@ID", ID);
        cmd.Parameters.Add("@Down", Down);
        cmd.Connection = conn;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    public void sp_Menu_UpdateActive(int CD_ID, int CD_Active)
    {
        // Sets CD_Active on a single E_CompanyData row; both values are bound as parameters.
        SqlCommand cmd = new SqlCommand("update E_CompanyData set CD_Active=@CD_Active where CD_ID=@CD_ID", conn);

        cmd.Parameters.AddWithValue("@CD_ID", CD_ID);
        cmd.Parameters.AddWithValue("@CD_Active", CD_Active);

        cmd.CommandType = CommandType.Text;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Adds an E_CompanyData entry; no key is returned, so the caller cannot address the new row
    /// without a later query.
    /// </summary>
    public void sp_CompanyData_Add(string CD_EDataTypeName, string CD_EDataTypeText, string CD_Image)
    {
        SqlCommand cmd = new SqlCommand("sp_CompanyData_Add", conn);

        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@CD_EDataTypeName", CD_EDataTypeName);
        cmd.Parameters.AddWithValue("@CD_EDataTypeText", CD_EDataTypeText);
        cmd.Parameters.AddWithValue("@CD_Image", CD_Image);


        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    //end of E_CompanyData
    //start of Events
    public string Events_Add(string E_Name, DateTime E_Date, string E_BriefDesc, string E_Desc, string E_Image, string E_ShowInHome, string E_Type, string E_Lang)
    {
        // Returns the first column of the first row the procedure sends back, taken as the new
        // event id, or "0" if there is no row. conn.Close also ends the open reader.
        string e_id = "0";
        SqlCommand cmd = new SqlCommand("Events_Add", conn);
        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@E_Name", E_Name);
        cmd.Parameters.AddWithValue("@E_Date", E_Date);
        cmd.Parameters.AddWithValue("@E_Desc", E_Desc);
        cmd.Parameters.AddWithValue("@E_Image", E_Image);
        cmd.Parameters.AddWithValue("@E_BriefDesc", E_BriefDesc);
        cmd.Parameters.AddWithValue("@E_ShowInHome", E_ShowInHome);
        cmd.Parameters.AddWithValue("@E_Type", E_Type);
        cmd.Parameters.AddWithValue("@E_Lang", E_Lang);


        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            e_id = dr[0].ToString();
        }
        conn.Close();
        return e_id;
    }


    /// <summary>
    /// An E_ShowInHome of "-1" leaves that filter off, while E_Type and E_Lang are always sent, so
    /// every call is limited to one type and language.
    /// </summary>
    public DataTable Events_SelectAll(string E_ShowInHome, string E_Type, string E_Lang)
    {
        SqlDataAdapter da = new SqlDataAdapter("Events_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        if (E_ShowInHome != "-1")
        {
            da.SelectCommand.Parameters.AddWithValue("@E_ShowInHome", E_ShowInHome);
        }
        da.SelectCommand.Parameters.AddWithValue("@E_Type", E_Type);
        da.SelectCommand.Parameters.AddWithValue("@E_Lang", E_Lang);


        DataTable dt = new DataTable();
        da.Fill(dt);

        return dt;
    }


    public void Delete_Events(string E_ID)
    {
        // Deletes the event row directly by E_ID, with no check of its type and no cleanup of its
        // comments here.
        SqlCommand cmd = new SqlCommand("delete from tbl_Events where E_ID=@E_ID", conn);

        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@E_ID", E_ID);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }


    public DataRow Events_SelectOne(long E_ID, string E_Type)
    {
        DataTable dt = new DataTable();
        // Both the id and the type must match, so asking for a news id with a blog type gives an
        // empty table, and Rows[0] throws.
        SqlDataAdapter da = new SqlDataAdapter("select * from tbl_Events where E_Type=@E_Type and E_ID=" + E_ID, conn);

        da.SelectCommand.CommandType = CommandType.Text;
        da.SelectCommand.Parameters.AddWithValue("@E_Type", E_Type);


        da.Fill(dt);

        return dt.Rows[0];
    }

    public void Events_Update(string E_ID, string E_Name, DateTime E_Date, string E_BriefDesc
                             , string E_Desc, string E_Image, string E_ShowInHome, string E_Lang)
    {
        // There is no E_Type parameter, so an event's type cannot be changed through this method;
        // every other editable field is overwritten.
        SqlCommand cmd = new SqlCommand("Events_Update", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@E_ID", E_ID);
        cmd.Parameters.AddWithValue("@E_Name", E_Name);
        cmd.Parameters.AddWithValue("@E_Date", E_Date);
        cmd.Parameters.AddWithValue("@E_Desc", E_Desc);
        cmd.Parameters.AddWithValue("@E_BriefDesc", E_BriefDesc);
        cmd.Parameters.AddWithValue("@E_ShowInHome", E_ShowInHome);
        cmd.Parameters.AddWithValue("@E_Image", E_Image);
        cmd.Parameters.AddWithValue("@E_Lang", E_Lang);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();


    }
    public void Events_UpdateShowinHome(string E_ID, string E_ShowInHome)
    {
        // Changes only E_ShowInHome for one event, leaving every other column as it is.
        SqlCommand cmd = new SqlCommand("update tbl_Events set E_ShowInHome=@E_ShowInHome  where E_ID=@E_ID", conn);

        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@E_ShowInHome", E_ShowInHome);
        cmd.Parameters.AddWithValue("@E_ID", E_ID);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();


    }
    //end of Events
    //start of Products
    //start  of depertement

    public string GetETypeName(int ID)
    {
        // Returns the EName of department ID, or "0" when no department has that ID.
        string GetETypeName = "0";
        SqlCommand cmd = new SqlCommand("select EName from Depertement where ID=@ID", conn);
        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@ID", ID);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            GetETypeName = dr[0].ToString();
        }
        dr.Close();
        conn.Close();
        return GetETypeName;


    }
    public string GetArabicTypeName(int ID)
    {
        // Same lookup as GetETypeName but reads the AName column; "0" again means not found.
        string GetArabicTypeName = "0";
        SqlCommand cmd = new SqlCommand("select AName from Depertement where ID=@ID", conn);
        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@ID", ID);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            GetArabicTypeName = dr[0].ToString();
        }
        dr.Close();
        conn.Close();
        return GetArabicTypeName;


    }



    //start  of categories
    public DataTable SP_Category_SelectAll()
    {
        // Returns all categories as SP_Category_SelectAll lists them.
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("SP_Category_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;

        da.Fill(dt);

        return dt;
    }
    //end  of categories
    //start of products

    public void SP_Products_Update(int P_ID, string P_Name, int C_ID, string P_Price, string P_Description, string P_Logo, string P_Lang)
    {
        // Parameters.Add with a name and a value sets the value the same way AddWithValue does, so
        // these bindings match the AddWithValue calls elsewhere.
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "SP_Products_Update";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@P_ID", P_ID);
        cmd.Parameters.Add("@P_Name", P_Name);
        cmd.Parameters.Add("@C_ID", C_ID);
        cmd.Parameters.Add("@P_Price", P_Price);
        cmd.Parameters.Add("@P_Description", P_Description);
        cmd.Parameters.Add("@P_Logo", P_Logo);
        cmd.Parameters.AddWithValue("@P_Lang", P_Lang);
        cmd.Connection = conn;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public string SP_Products_Save(string P_Name, int C_ID, string P_Price, string P_Description, string P_Logo, string P_Lang)
    {
        // Returns the new product's key as text from the first column of the procedure's result,
        // or an empty string if no row comes back.
        string P_ID = "";

        SqlCommand cmd = new SqlCommand("SP_Products_Save", conn);
        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@P_Name", P_Name);
        cmd.Parameters.AddWithValue("@C_ID", C_ID);
        cmd.Parameters.AddWithValue("@P_Price", P_Price);
        cmd.Parameters.AddWithValue("@P_Description", P_Description);
        cmd.Parameters.AddWithValue("@P_Logo", P_Logo);
        cmd.Parameters.AddWithValue("@P_Lang", P_Lang);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            P_ID = dr[0].ToString();
        }
        dr.Close();
        conn.Close();
        return P_ID;
    }

    public DataTable SP_Products_Selectall(string P_Name, int C_ID, int P_Lang)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("SP_Products_Selectall", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        // The name is wrapped in percent signs, so "tea" is sent as "%tea%" and an empty name as
        // "%%". A C_ID of -1 leaves the category filter off.
        da.SelectCommand.Parameters.AddWithValue("@P_Name", "%" + P_Name + "%");
        if (C_ID != -1)
        {
            da.SelectCommand.Parameters.AddWithValue("@C_ID", C_ID);
        }
        da.SelectCommand.Parameters.AddWithValue("@P_Lang", P_Lang);
        da.Fill(dt);

        return dt;
    }

    /// <summary>
    /// Returns one page of products; page, itemsperpage and ORDERBY are passed unchanged to the
    /// procedure. GetProductsTotal gives the page count for the same language and category.
    /// </summary>
    public DataTable SP_Products_Selectall1(int P_Lang, string C_ID, string page, int itemsperpage, string ORDERBY)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("SP_Products_Selectall1", conn);
        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@P_Lang", P_Lang);
        da.SelectCommand.Parameters.AddWithValue("@C_ID", C_ID);
        da.SelectCommand.Parameters.AddWithValue("@page", page);
        da.SelectCommand.Parameters.AddWithValue("@itemsperpage", itemsperpage);
        da.SelectCommand.Parameters.AddWithValue("@ORDERBY", ORDERBY);

        da.Fill(dt);

        return dt;
    }
    public DataRow SP_ProductUser_SelectOne(int P_ID)
    {
        // Returns the first product row for P_ID; an unknown P_ID makes Rows[0] throw.
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("SP_ProductUser_SelectOne", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@P_ID", P_ID);

        da.Fill(dt);

        return dt.Rows[0];
    }

    public string SP_Products_Delete(int P_ID)
    {
        // Returns the first column the procedure sends back after deleting, or an empty string
        // when it sends no row.
        string result = "";
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "SP_Products_Delete";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@P_ID", P_ID);
        cmd.Connection = conn;
        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            result = dr[0].ToString();
        }
        dr.Close();
        conn.Close();
        return result;
    }

    public void SP_ProductImages_Delete(int PI_ID)
    {
        // Removes a single product image record by PI_ID through SP_ProductImages_Delete.
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "SP_ProductImages_Delete";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@PI_ID", PI_ID);
        cmd.Connection = conn;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Returns all image rows stored for one product.
    /// </summary>
    public DataTable SP_ProductImages_SelectAll(int PI_ProductID)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("SP_ProductImages_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@PI_ProductID", PI_ProductID);

        da.Fill(dt);

        return dt;
    }

    public void SP_ProductImages_Save(int PI_ProductID, string PI_Image)
    {
        // Adds one image name for product PI_ProductID; any file write is handled by the caller.
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "SP_ProductImages_Save";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@PI_ProductID", PI_ProductID);
        cmd.Parameters.Add("@PI_Image", PI_Image);
        cmd.Connection = conn;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();

    }


    public string GetCategoryName(int c_ID)
    {
        string ret = "";
        // Fill opens and closes the connection itself, so the Close that follows finds it already
        // closed, which has no effect. A category that does not exist leaves no row, and Rows[0]
        // throws.
        SqlDataAdapter da = new SqlDataAdapter("select C_EName from tbl_Category where C_ID=" + c_ID, conn);

        da.SelectCommand.CommandType = CommandType.Text;
        DataTable dt = new DataTable();
        da.Fill(dt);
        conn.Close();

        ret = dt.Rows[0][0].ToString();
        return ret;
    }
    //GetCategoryNameArabic

    public string GetCategoryNameArabic(int c_ID)
    {
        // Same as GetCategoryName but returns the C_AName column.
        string ret = "";
        SqlDataAdapter da = new SqlDataAdapter("select C_AName from tbl_Category where C_ID=" + c_ID, conn);

        da.SelectCommand.CommandType = CommandType.Text;
        DataTable dt = new DataTable();
        da.Fill(dt);
        conn.Close();

        ret = dt.Rows[0][0].ToString();
        return ret;
    }

    /// <summary>
    /// Turns the procedure's product count into a page count, returned as a string, by rounding up:
    /// 23 products at 10 per page is 2 with remainder 3, so 3 pages. 20 products gives exactly 2
    /// pages, and 0 products gives 0.
    /// </summary>
    public string GetProductsTotal(int P_Lang, string C_ID, int itemsperpage)
    {
        int Total = 0;
        int PageCnt = 0;

        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("GetProductsTotal", conn);
        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@P_Lang", P_Lang);
        // The literal "tb_Products.C_ID" means all categories and leaves @C_ID off; any other
        // value is sent as the category filter.
        if (C_ID != "tb_Products.C_ID")
        {
            da.SelectCommand.Parameters.AddWithValue("@C_ID", C_ID);

        }
        da.Fill(dt);
        Total = Convert.ToInt32(dt.Rows[0][0]);
        // An itemsperpage of 0 makes the remainder throw DivideByZeroException, so callers must
        // pass a positive page size.
        if ((Total % itemsperpage) == 0)
        {
            PageCnt = (Total / itemsperpage);
        }
        else
        {
            PageCnt = (Total / itemsperpage) + 1;
        }
        return PageCnt.ToString();

    }

    /// <summary>
    /// Overwrites every field of branch id: the Arabic and English names and addresses, plus the
    /// two phone numbers.
    /// </summary>
    public void sp_Branches_Update(int id, string AName, string EName, string AAdress, string EAdress, string Tel, string Mob)
    {
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "sp_Branches_Update";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@id", id);
        cmd.Parameters.AddWithValue("@AName", AName);
        cmd.Parameters.AddWithValue("@EName", EName);
        cmd.Parameters.AddWithValue("@AAdress", AAdress);
        cmd.Parameters.AddWithValue("@EAdress", EAdress);
        cmd.Parameters.AddWithValue("@Tel", Tel);
        cmd.Parameters.AddWithValue("@Mob", Mob);

        cmd.Connection = conn;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();


    }
    //sp_Branches_SelectOne

    public DataRow sp_Branches_SelectOne(int id)
    {
        // Returns branch id's row, throwing when it does not exist.
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_Branches_SelectOne", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@id", id);

        da.Fill(dt);

        return dt.Rows[0];
    }

    public DataTable Branches_SelectAll()
    {
        // Reads every column of every branch with a plain query, not a procedure.
        SqlDataAdapter da = new SqlDataAdapter("select * from tbl_Branches", conn);

        da.SelectCommand.CommandType = CommandType.Text;

        DataTable dt = new DataTable();
        da.Fill(dt);

        return dt;

    }
    //gallery libary
    //see sp_Images_Add
    //see sp_Images_SelectAll
    public void sp_GallaryType_Add(string GT_Image, string GT_EName)
    {
        // Adds a gallery type with an image name and an English name.
        SqlCommand cmd = new SqlCommand("sp_GallaryType_Add", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@GT_Image", GT_Image);
        cmd.Parameters.AddWithValue("@GT_EName", GT_EName);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Returns every gallery type as the procedure lists them.
    /// </summary>
    public DataTable sp_GallaryType_SelectAll()
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_GallaryType_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.Fill(dt);

        return dt;
    }

    public DataRow sp_GallaryType_SelectOne(long GT_ID)
    {
        // Returns gallery type GT_ID's row; an unknown key makes Rows[0] throw.
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_GallaryType_SelectOne", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@GT_ID", GT_ID);

        da.Fill(dt);

        return dt.Rows[0];
    }

    public void sp_GallaryType_Update(long GT_ID, string GT_Name)
    {
        // Changes only the name of gallery type GT_ID, not its image.
        SqlCommand cmd = new SqlCommand("sp_GallaryType_Update", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@GT_ID", GT_ID);
        cmd.Parameters.AddWithValue("@GT_Name", GT_Name);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public void sp_GallaryType_Delete(string GT_ID)
    {
        // Deletes gallery type GT_ID, passed as text; what happens to its gallery items is decided
        // by the procedure.
        SqlCommand cmd = new SqlCommand("sp_GallaryType_Delete", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@GT_ID", GT_ID);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public void sp_Gallery_add(string GT_ID, string G_Image, string G_EName)
    {
        // Adds one image to gallery type GT_ID.
        SqlCommand cmd = new SqlCommand("sp_Gallery_add", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@GT_ID", GT_ID);
        cmd.Parameters.AddWithValue("@G_Image", G_Image);
        cmd.Parameters.AddWithValue("@G_EName", G_EName);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Returns the images of one gallery type.
    /// </summary>
    public DataTable sp_Gallery_SelectAll(long GT_ID)
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_Gallery_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@GT_ID", GT_ID);
        da.Fill(dt);

        return dt;
    }

    public void sp_Gallery_Delete(string G_ID)
    {
        // Deletes a single gallery image record by G_ID.
        SqlCommand cmd = new SqlCommand("sp_Gallery_Delete", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@G_ID", G_ID);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    //end of gallary libary
    //start of video libary
    public void sp_Vidio_Add(string V_Link, string V_EName)
    {
        // Adds a video with its link and English name.
        SqlCommand cmd = new SqlCommand("sp_Vidio_Add", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@V_Link", V_Link);
        cmd.Parameters.AddWithValue("@V_EName", V_EName);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Returns all videos as sp_Vidio_SelectAll lists them.
    /// </summary>
    public DataTable sp_Vidio_SelectAll()
    {
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_Vidio_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.Fill(dt);

        return dt;
    }

    public DataRow sp_Vidio_SelectOne(long V_ID)
    {
        // Returns video V_ID's row, throwing when none exists.
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_Vidio_SelectOne", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@V_ID", V_ID);

        da.Fill(dt);

        return dt.Rows[0];
    }

    public void sp_Vidio_Delete(string V_ID)
    {
        // Deletes video V_ID through sp_Vidio_Delete.
        SqlCommand cmd = new SqlCommand("sp_Vidio_Delete", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@V_ID", V_ID);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public void UpdateVidioVisitor(long V_ID)
    {
        // The count is raised inside one UPDATE statement, so each call adds exactly 1 even when
        // several requests run at once, without reading the value first.
        SqlCommand cmd = new SqlCommand("update tbl_Vidio set V_NOVisitor=V_NOVisitor+1 where V_ID=" + V_ID, conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    //end of video libary

    public void UpdateAdminPass(string A_ID, string A_Password)
    {
        // The password value is written exactly as passed in; this method does not transform it.
        SqlCommand cmd = new SqlCommand("update tbl_Admins set A_Password=@A_Password where A_ID=@A_ID", conn);
        cmd.CommandType = CommandType.Text;

        cmd.Parameters.AddWithValue("@A_Password", A_Password);
        cmd.Parameters.AddWithValue("@A_ID", A_ID);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    public string IsAdmin(string A_UserName, string A_Password)
    {
        // Returns the first column of the first row IsAdmin sends back, or "0" when the procedure
        // returns no row for that user name and password.
        string IsAdmin = "0";
        SqlCommand cmd = new SqlCommand("IsAdmin", conn);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@A_UserName", A_UserName);
        cmd.Parameters.AddWithValue("@A_Password", A_Password);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            IsAdmin = dr[0].ToString();
        }
        dr.Close();
        conn.Close();
        return IsAdmin;
    }


    public string GetAdmin(string A_ID)
    {
        string Admin = "0";
        // Returns A_FullName for A_ID, read by column name, or "0" when no admin has that id.
        SqlCommand cmd = new SqlCommand("select A_FullName from tbl_Admins where A_ID=@A_ID", conn);
        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@A_ID", A_ID);

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            Admin = dr["A_FullName"].ToString();
        }
        dr.Close();
        conn.Close();
        return Admin;
    }


    /// <summary>
    /// Counts all rows in tbl_Images across every category.
    /// </summary>
    public int Total_Images()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tbl_Images", conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }


    /// <summary>
    /// Counts all products regardless of language or category.
    /// </summary>
    public int Total_Products()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tb_Products", conn);
        cmd.CommandType = CommandType.Text;


        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }
    /// <summary>
    /// Counts events of type 1; Total_Blogs counts type 2 in the same table.
    /// </summary>
    public int Total_News()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tbl_Events where E_Type=1", conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }
    /// <summary>
    /// Counts events of type 2 in tbl_Events.
    /// </summary>
    public int Total_Blogs()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tbl_Events where E_Type=2", conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }

    /// <summary>
    /// Counts gallery types, not the images inside them.
    /// </summary>
    public int Total_PhotoGallery()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tbl_GallaryType", conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }
    /// <summary>
    /// Counts every row in tbl_Vidio.
    /// </summary>
    public int Total_Vidio()
    {
        int Total = 0;
        SqlCommand cmd = new SqlCommand("select count(*) from tbl_Vidio", conn);
        cmd.CommandType = CommandType.Text;

        conn.Open();
        Total = int.Parse(cmd.ExecuteScalar().ToString());
        conn.Close();

        return Total;
    }


    /// <summary>
    /// Every new comment is stored with C_Active 0; it stays that way until
    /// Comment_UpdateShowinHome changes the flag.
    /// </summary>
    public void sp_Comments_Add(int E_ID, string C_Name, string C_Text)
    {
        SqlCommand cmd = new SqlCommand("sp_Comments_Add", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@E_ID", E_ID);
        cmd.Parameters.AddWithValue("@C_Name", C_Name);
        cmd.Parameters.AddWithValue("@C_Text", C_Text);
        cmd.Parameters.AddWithValue("@C_Active", 0);


        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    //sp_Comments_SelectAll

    public DataTable sp_Comments_SelectAll(int E_ID, int C_Active)
    {
        // -1 for either argument leaves that filter off, so (-1, -1) fetches all comments and (5,
        // 0) fetches the inactive comments of event 5.
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("sp_Comments_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        if (E_ID != -1)
        {
            da.SelectCommand.Parameters.AddWithValue("@E_ID", E_ID);
        }
        if (C_Active != -1)
        {
            da.SelectCommand.Parameters.AddWithValue("@C_Active", C_Active);
        }
        da.Fill(dt);

        return dt;
    }

    public DataRow sp_Comments_SelectOne(long C_ID)
    {
        DataTable dt = new DataTable();
        // Returns comment C_ID's row; an unknown id makes Rows[0] throw.
        SqlDataAdapter da = new SqlDataAdapter("select * from tbl_Comments where C_ID=@C_ID", conn);

        da.SelectCommand.CommandType = CommandType.Text;
        da.SelectCommand.Parameters.AddWithValue("@C_ID", C_ID);
        da.Fill(dt);

        return dt.Rows[0];
    }

    public void Delete_Comment(string C_ID)
    {
        // Deletes one comment by C_ID, bound as a parameter.
        SqlCommand cmd = new SqlCommand("delete from tbl_Comments where C_ID=@C_ID", conn);

        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@C_ID", C_ID);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    public void Comment_UpdateShowinHome(string C_ID, string C_Active)
    {
        // Sets C_Active for one comment, which is how comments added by sp_Comments_Add become
        // active.
        SqlCommand cmd = new SqlCommand("update tbl_Comments set C_Active=@C_Active  where C_ID=@C_ID", conn);

        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@C_Active", C_Active);
        cmd.Parameters.AddWithValue("@C_ID", C_ID);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();


    }

    public DataTable SP_General_Data_SelectAll()
    {
        DataTable dt = new DataTable();
        // Returns every general-data row with a plain query.
        SqlDataAdapter da = new SqlDataAdapter("select * from tbl_General_Data", conn);

        da.SelectCommand.CommandType = CommandType.Text;

        da.Fill(dt);

        return dt;
    }

    public void SP_General_Data_Save(int GD_ID, string GD_Description)
    {
        // Writes GD_Description for entry GD_ID; whether an existing entry is updated or a new one
        // inserted is decided by the procedure.
        SqlCommand cmd = new SqlCommand("SP_General_Data_Save", conn);
        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@GD_ID", GD_ID);
        cmd.Parameters.AddWithValue("@GD_Description", GD_Description);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public string SP_General_Data_SelectOne(string GD_ID)
    {
        // Returns the description for GD_ID, or an empty string when no row matches.
        string Desc = "";
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = "select GD_Description from tbl_General_Data where GD_ID=@GD_ID";

        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@GD_ID", GD_ID);
        cmd.Connection = conn;

        conn.Open();
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            Desc = dr[0].ToString();
        }

        dr.Close();
        conn.Close();
        return Desc;

    }
    /*  ContactUs */
    public void SP_ContactUs_Save(string CU_FullName, string CU_Email, string CU_Subject, string CU_Details, string CU_Type)
    {
        // Stores one contact message; CU_Type lets SP_ContactUs_SelectAll list each kind
        // separately.
        SqlCommand cmd = new SqlCommand("SP_ContactUs_Save", conn);
        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@CU_FullName", CU_FullName);
        cmd.Parameters.AddWithValue("@CU_Email", CU_Email);
        cmd.Parameters.AddWithValue("@CU_Subject", CU_Subject);
        cmd.Parameters.AddWithValue("@CU_Details", CU_Details);
        cmd.Parameters.AddWithValue("@CU_Type", CU_Type);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();

    }

    public DataTable SP_ContactUs_SelectAll(string CU_Type)
    {
        // Returns the messages of one CU_Type.
        DataTable dt = new DataTable();
        SqlDataAdapter da = new SqlDataAdapter("SP_ContactUs_SelectAll", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@CU_Type", CU_Type);
        da.Fill(dt);

        return dt;
    }

    public DataRow SP_ContactUs_SelectOne(int CU_ID)
    {
        DataTable dt = new DataTable();
        // Returns message CU_ID's row, throwing when it does not exist.
        SqlDataAdapter da = new SqlDataAdapter("SP_ContactUs_SelectOne", conn);

        da.SelectCommand.CommandType = CommandType.StoredProcedure;
        da.SelectCommand.Parameters.AddWithValue("@CU_ID", CU_ID);

        da.Fill(dt);

        return dt.Rows[0];
    }

    public void SP_ContactUs_Delete(int CU_ID)
    {
        // Deletes message CU_ID through SP_ContactUs_Delete.
        SqlCommand cmd = new SqlCommand("SP_ContactUs_Delete", conn);

        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.AddWithValue("@CU_ID", CU_ID);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();


    }
}
