/*
 * Checks that the upload helpers of Functions write a small copy at path + name and a big copy
 * under BigThumb. Every test instance works in its own temporary folder: the constructor creates
 * it with its BigThumb subfolder and Dispose removes it with all contents.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

public class ResizeTests : IDisposable
{
    readonly Functions f = new Functions();
    /// <summary>
    /// Ends with "/" because names are joined onto it by plain concatenation, here and in Sizes.
    /// </summary>
    readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";

    public ResizeTests()
    {
        Directory.CreateDirectory(path + "BigThumb");
    }

    public void Dispose()
    {
        Directory.Delete(path, true);
    }

    Size[] Sizes()
    {
        // Image.FromFile keeps the file locked until disposed, so both images are released before
        // Dispose deletes the folder.
        using (Image small = Image.FromFile(path + "p.jpg"), big = Image.FromFile(path + "BigThumb/p.jpg"))
            return new[] { small.Size, big.Size };
    }

    /// <summary>
    /// Arguments passed are big width 400 and small width 100. 800x400 becomes 100x50 and 400x200,
    /// height scaled by the same ratio; 200x100 keeps its size as the big copy, so pictures are
    /// never enlarged; 50x30 stays 50x30 in both.
    /// </summary>
    [Theory]
    [InlineData(800, 400, 100, 50, 400, 200)]
    [InlineData(200, 100, 100, 50, 200, 100)]
    [InlineData(50, 30, 50, 30, 50, 30)]
    public void UploadImageScalesByWidth(int width, int height, int smallWidth, int smallHeight, int bigWidth, int bigHeight)
    {
        f.uploadImage(SiteTests.Png(width, height), "p.jpg", path, 400, 100);
        Assert.Equal(new[] { new Size(smallWidth, smallHeight), new Size(bigWidth, bigHeight) }, Sizes());
    }

    [Fact]
    public void AgencyClientAndGalleryPicturesGetTheirFixedSizes()
    {
        // The agency helper ignores the widths given: small 100x100, big kept at 300x200.
        f.uploadImage_agency(SiteTests.Png(300, 200), "p.jpg", path, 0, 0);
        Assert.Equal(new[] { new Size(100, 100), new Size(300, 200) }, Sizes());
        f.uploadImage_clients(SiteTests.Png(300, 200), "p.jpg", path, 0, 0);
        Assert.Equal(new[] { new Size(100, 100), new Size(350, 120) }, Sizes());
        // The gallery big copy is 500 wide but 290 high, not the 375 that proportional scaling of
        // 800x600 would give.
        f.uploadImage_Gallery(SiteTests.Png(800, 600), "p.jpg", path, 500, 100);
        Assert.Equal(new[] { new Size(100, 100), new Size(500, 290) }, Sizes());
    }
}
