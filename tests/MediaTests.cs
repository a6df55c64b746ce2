/*
 * Exercises image categories with their images, gallery types with their pictures, videos with
 * their visitor counts, and branch 1. New rows get Guid names so they can be found among existing
 * data. Each test ends by deleting what it added and checking that the totals are back where they
 * started.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

public class MediaTests
{
    readonly Functions f = new Functions();

    static DataRow Find(DataTable dt, string column, string value)
    {
        return dt.Rows.Cast<DataRow>().SingleOrDefault(r => r[column].ToString() == value);
    }

    [Fact]
    public void ImageCategoryIsKeptWhileItHoldsImages()
    {
        var name = Guid.NewGuid().ToString();
        f.sp_ImageCategory_Add(name, "1");
        var category = (int)Find(f.sp_ImageCategory_SelectAll(), "IG_Name", name)["IG_ID"];
        f.sp_ImageCategory_Update(category, name + " renamed", "1");
        // UpdateUserID must come back as the integer 1, passed as the string "1" to the update.
        Assert.Equal(1, Find(f.sp_ImageCategory_SelectAll(), "IG_Name", name + " renamed")["UpdateUserID"]);

        var total = f.Total_Images();
        f.sp_Images_Add("Sunset " + name, "sunset.jpg", category.ToString(), "1");
        Assert.Equal(total + 1, f.Total_Images());
        // The search text starts with a lowercase "sunset" while the stored title starts with
        // "Sunset", so this lookup only succeeds if the search ignores case.
        var image = Find(f.sp_Images_SelectAll("sunset " + name, -1), "IM_File", "sunset.jpg")["IM_ID"].ToString();
        Assert.Single(f.sp_Images_SelectAll(name, category).Rows);
        // Filtering by another category id gives no rows, so the category argument really narrows
        // the search. -1 in the other calls means any category.
        Assert.Empty(f.sp_Images_SelectAll(name, category + 1).Rows);
        Assert.Contains(image, f.sp_Images_SelectAll("", -1).Rows.Cast<DataRow>().Select(r => r["IM_ID"].ToString()));

        // Deleting a category answers "no" while an image still belongs to it. Deleting an image
        // answers with its file name the first time and "no" once it is gone. Only then does the
        // category delete answer "yes".
        Assert.Equal("no", f.sp_ImageCategory_Delete(category));
        Assert.Equal("sunset.jpg", f.sp_Images_Delete(image));
        Assert.Equal("no", f.sp_Images_Delete(image));
        Assert.Equal("yes", f.sp_ImageCategory_Delete(category));
        Assert.Null(Find(f.sp_ImageCategory_SelectAll(), "IG_ID", category.ToString()));
    }

    [Fact]
    public void GalleryTypeIsDeletedWithItsPictures()
    {
        var name = Guid.NewGuid().ToString();
        var total = f.Total_PhotoGallery();
        f.sp_GallaryType_Add("cover.jpg", name);
        Assert.Equal(total + 1, f.Total_PhotoGallery());
        var type = (int)Find(f.sp_GallaryType_SelectAll(), "GT_EName", name)["GT_ID"];
        f.sp_GallaryType_Update(type, "Trip");
        Assert.Equal("Trip", f.sp_GallaryType_SelectOne(type)["GT_EName"]);

        f.sp_Gallery_add(type.ToString(), "1.jpg", "one");
        f.sp_Gallery_add(type.ToString(), "2.jpg", "two");
        var pictures = f.sp_Gallery_SelectAll(type);
        Assert.Equal(2, pictures.Rows.Count);
        // Deletes the first of the two pictures, so exactly the other one must remain.
        f.sp_Gallery_Delete(pictures.Rows[0]["G_ID"].ToString());
        Assert.Equal("2.jpg", f.sp_Gallery_SelectAll(type).Rows.Cast<DataRow>().Single()["G_Image"]);

        // Deleting the gallery type must also remove its remaining picture.
        f.sp_GallaryType_Delete(type.ToString());
        Assert.Empty(f.sp_Gallery_SelectAll(type).Rows);
        Assert.Equal(total, f.Total_PhotoGallery());
    }

    [Fact]
    public void VideoCountsVisitorsAndIsDeleted()
    {
        var name = Guid.NewGuid().ToString();
        var total = f.Total_Vidio();
        f.sp_Vidio_Add("https://video.example/1", name);
        Assert.Equal(total + 1, f.Total_Vidio());
        var id = (int)Find(f.sp_Vidio_SelectAll(), "V_EName", name)["V_ID"];
        // The visitor count starts at 0, and each UpdateVidioVisitor call adds one.
        Assert.Equal(0, f.sp_Vidio_SelectOne(id)["V_NOVisitor"]);
        f.UpdateVidioVisitor(id);
        f.UpdateVidioVisitor(id);
        Assert.Equal(2, f.sp_Vidio_SelectOne(id)["V_NOVisitor"]);

        f.sp_Vidio_Delete(id.ToString());
        Assert.Null(Find(f.sp_Vidio_SelectAll(), "V_ID", id.ToString()));
        Assert.Equal(total, f.Total_Vidio());
    }

    [Fact]
    public void BranchIsUpdated()
    {
        // Branch 1 must already exist. Its old values are saved so the finally block can write
        // them back, whatever the assertions do.
        var before = f.sp_Branches_SelectOne(1).ItemArray;
        try
        {
            f.sp_Branches_Update(1, "فرع", "Branch", "عنوان", "Street 1", "111", "222");
            // The row must hold the id followed by the fields in the order given to the update,
            // Arabic text included.
            Assert.Equal(new object[] { 1, "فرع", "Branch", "عنوان", "Street 1", "111", "222" }, f.sp_Branches_SelectOne(1).ItemArray);
            Assert.Equal("Street 1", Find(f.Branches_SelectAll(), "id", "1")["EAdress"]);
        }
        finally
        {
            f.sp_Branches_Update(1, (string)before[1], (string)before[2], (string)before[3], (string)before[4], (string)before[5], (string)before[6]);
        }
    }
}
