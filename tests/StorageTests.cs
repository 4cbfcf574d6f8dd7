/*
 * Round-trips level files and file lists through myStorage and reads its status after each call. A
 * missing file gives "nofile", success gives an empty status, and a failed delete gives an error
 * line naming the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using fenlafen;

public class StorageTests
{
    [Fact]
    public void ALevelRoundTripsAndAMissingOneIsAWallOf15s()
    {
        myStorage store = new myStorage();
        // Deleting first means the load finds no file, whatever earlier runs left behind.
        store.deleteLevel("test board");
        fileData missing = store.LoadLevel("test board");
        Assert.Equal("nofile", store.status);
        Assert.False(missing.fileExists);
        Assert.All(missing.blockarray, cell => Assert.Equal(15, cell));

        // Range(-1, 675) runs from -1 to 673, so every cell holds a different value.
        fileData board = new fileData { fileVersion = 2, blockarray = Enumerable.Range(-1, 45 * 15).ToArray(), title = "RAMP" };
        store.SaveLevel(board, "test board");
        fileData back = store.LoadLevel("test board");
        Assert.Equal("", store.status);
        Assert.True(back.fileExists);
        Assert.Equal(2, back.fileVersion);
        Assert.Equal(board.blockarray, back.blockarray);
        Assert.Equal("RAMP", back.title);

        store.deleteLevel("test board");
        Assert.Equal("", store.status);
        // The path points under a folder that does not exist.
        store.deleteLevel("no folder/test board");
        Assert.Equal("Error Deleting no folder/test board\n", store.status);
    }

    [Fact]
    public void AFileListRoundTripsAndPurgeNeedsItsFile()
    {
        myStorage store = new myStorage();
        store.deleteLevel("downloadedMAPS");
        Assert.Empty(store.LoadFileList("downloadedMAPS").files);
        Assert.Equal("nofile", store.status);
        // purgeData throws while the list file is missing.
        Assert.ThrowsAny<Exception>(() => store.purgeData());

        fileData list = new fileData { fileVersion = 1, files = new List<string> { "THE LEDGE", "ALIEN FROG" } };
        store.SaveFileList(list, "downloadedMAPS");
        fileData back = store.LoadFileList("downloadedMAPS");
        Assert.Equal("", store.status);
        Assert.True(back.fileExists);
        Assert.Equal(list.files, back.files);
        store.purgeData();
        store.deleteLevel("downloadedMAPS");
    }
}
