/*
 * Drives the example ASP.NET site over HTTP by posting its partner form with an optional logo,
 * then checks what the postback left behind: rows read back through Functions, image files under
 * the site's uploadImages folder, and the XML files the site writes. The site URL comes from the
 * "site" app setting and the folder is found by walking up from the test's base directory. Each
 * test posts under a fresh GUID name so it can pick out its own rows among everything already
 * stored.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

// The jobs that need ASP.NET, run by the example site (example/start) as a browser would use its form.
public class SiteTests
{
    readonly Functions f = new Functions();
    /// <summary>
    /// Computed once for the class. FindSite checks each parent in turn; if no ancestor holds
    /// example/Default.aspx, the walk reaches the root and fails with an exception.
    /// </summary>
    static readonly string Folder = FindSite(AppDomain.CurrentDomain.BaseDirectory);

    static string FindSite(string dir)
    {
        return File.Exists(Path.Combine(dir, "example", "Default.aspx")) ? Path.Combine(dir, "example") : FindSite(Path.GetDirectoryName(dir));
    }

    /// <summary>
    /// A blank bitmap of the given size encoded as PNG; internal so ResizeTests can build its
    /// inputs the same way.
    /// </summary>
    internal static byte[] Png(int width, int height)
    {
        using (var bitmap = new Bitmap(width, height))
        using (var stream = new MemoryStream())
        {
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return stream.ToArray();
        }
    }

    static void Post(string name, string url, string family, string fileName, byte[] file)
    {
        var site = ConfigurationManager.AppSettings["site"];
        using (var client = new HttpClient())
        {
            // The page is fetched first so its hidden fields, such as the WebForms view state, can
            // be sent back, since the server accepts the postback only with them.
            var page = client.GetStringAsync(site).Result;
            var form = new MultipartFormDataContent();
            // Expects the attributes in the order type, name, id, value; a hidden input written
            // any other way is not copied.
            foreach (Match m in Regex.Matches(page, "type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
            form.Add(new StringContent(name), "Name");
            form.Add(new StringContent("Egypt"), "Country");
            form.Add(new StringContent("about " + name), "Description");
            form.Add(new StringContent(url), "Url");
            form.Add(new StringContent(family), "Family");
            // Sending a field named Add is how the form tells the server which button was pressed.
            form.Add(new StringContent("Add"), "Add");
            // With no file, an empty octet-stream part is sent, as a browser does when no file is
            // chosen.
            var logo = new ByteArrayContent(file ?? new byte[0]);
            logo.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(file == null ? "application/octet-stream" : "image/png");
            // Name and file name are quoted by hand so the header matches what a browser sends.
            logo.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"Logo\"", FileName = "\"" + fileName + "\"" };
            form.Add(logo);
            var response = client.PostAsync(site, form).Result;
            // On failure the response body becomes the assertion message.
            Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
        }
    }

    static XElement[] Photos(string file)
    {
        // Returns the photo elements directly under the root of an XML file in the site folder.
        return XDocument.Load(Path.Combine(Folder, file)).Root.Elements("photo").ToArray();
    }

    [Fact]
    public void ClientLogoIsSavedInBothSizesUnderItsNewName()
    {
        var name = Guid.NewGuid().ToString();
        Post(name, "http://client.com", "client", "logo.png", Png(500, 300));
        // Column 1 holds the name and column 3 the stored logo file name.
        var logo = f.select_all_customer().Rows.Cast<DataRow>().Single(r => r[1].ToString() == name)[3].ToString();
        Assert.EndsWith(".png", logo);
        using (var small = Image.FromFile(Path.Combine(Folder, "uploadImages", logo)))
            Assert.Equal(new Size(100, 100), small.Size);
        using (var big = Image.FromFile(Path.Combine(Folder, "uploadImages", "BigThumb", logo)))
            Assert.Equal(new Size(350, 120), big.Size);
    }

    [Fact]
    public void FileThatIsNotAPictureGetsNoCoverAndWritesNothing()
    {
        var name = Guid.NewGuid().ToString();
        // Counts every file under uploadImages, including BigThumb, so any file written by the
        // post would show up.
        var files = Directory.GetFiles(Path.Combine(Folder, "uploadImages"), "*", SearchOption.AllDirectories).Length;
        Post(name, "", "client", "notes.txt", System.Text.Encoding.ASCII.GetBytes("not a picture"));
        // A file that is not a picture is stored as the fallback "noCover.jpg".
        Assert.Equal("noCover.jpg", f.select_all_customer().Rows.Cast<DataRow>().Single(r => r[1].ToString() == name)[3]);
        Assert.Equal(files, Directory.GetFiles(Path.Combine(Folder, "uploadImages"), "*", SearchOption.AllDirectories).Length);
    }

    [Fact]
    public void AgencyXmlListsOneFamilysPartnersThatHaveAUrl()
    {
        var tag = Guid.NewGuid().ToString();
        // Family "1" and "2" go to AGENCIES1.xml and AGENCIES2.xml respectively.
        Post("one " + tag, "one.com", "1", "logo.png", Png(50, 50));
        Post("two " + tag, "two.com", "2", "", null);
        Post("no url " + tag, "", "1", "", null);

        var one = Photos("AGENCIES1.xml").Single(p => p.Element("title").Value == "one " + tag);
        var image = one.Element("filename").Value;
        Assert.EndsWith(".png", image);
        Assert.Equal("../uploadImages/" + image, one.Element("thumbnail").Value);
        Assert.Equal("Egypt", one.Element("country").Value);
        Assert.Equal("about one " + tag, one.Element("description").Value);
        Assert.Equal("http://www.one.com", one.Element("urli").Value);
        var titles = Photos("AGENCIES1.xml").Select(p => p.Element("title").Value).ToArray();
        Assert.DoesNotContain("two " + tag, titles);
        // Partners of another family, or with an empty URL, are left out of this family's file.
        Assert.DoesNotContain("no url " + tag, titles);
        // Ids run 0, 1, 2 in file order, with no gaps for partners left out.
        Assert.Equal(Enumerable.Range(0, titles.Length).Select(i => i.ToString()), Photos("AGENCIES1.xml").Select(p => p.Element("id").Value));
        // A partner posted without a logo is listed with "noCover.jpg".
        Assert.Equal("noCover.jpg", Photos("AGENCIES2.xml").Single(p => p.Element("title").Value == "two " + tag).Element("filename").Value);
    }

    [Fact]
    public void CustomersXmlListsEveryClientNumberedFromZero()
    {
        var name = Guid.NewGuid().ToString();
        // This first client has no URL, yet the count check below needs every customer in the
        // file, unlike the agency files.
        Post(name + " first", "", "client", "", null);
        Post(name, "http://client.com", "client", "", null);
        var photos = Photos("CUSTOMERS.xml");
        Assert.Equal(f.Total_Customers(), photos.Length);
        Assert.Equal(Enumerable.Range(0, photos.Length).Select(i => i.ToString()), photos.Select(p => p.Element("id").Value));
        var mine = photos.Single(p => p.Element("title").Value == name);
        // A URL that already has a scheme is written unchanged.
        Assert.Equal("http://client.com", mine.Element("urli").Value);
        Assert.Equal("about " + name, mine.Element("description").Value);
    }
}
