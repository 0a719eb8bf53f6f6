/*
 * UnityResourceLoader.openTextFile reads a text asset by its Resources path without extension,
 * from the Resources folder under the test's data folder. When no asset exists there, it throws
 * NullReferenceException instead of returning a reader.
 */
using System;
using System.IO;
using Uniject;
using Uniject.Impl;
using Xunit;

public class ResourceLoaderTests : SceneTest
{
    [Fact]
    public void OpenTextFileReadsTheTextAssetAtItsResourcesPath()
    {
        Directory.CreateDirectory(Path.Combine(Data, "Resources", "Config"));
        File.WriteAllText(Path.Combine(Data, "Resources", "Config", "products.txt"), "bundle.one\nbundle.two");
        IResourceLoader loader = new UnityResourceLoader();
        using (TextReader reader = loader.openTextFile("Config/products"))
        {
            Assert.Equal("bundle.one", reader.ReadLine());
            Assert.Equal("bundle.two", reader.ReadLine());
        }
    }

    [Fact]
    public void OpenTextFileThrowsWhenThereIsNoTextAsset()
    {
        Assert.Throws<NullReferenceException>(() => new UnityResourceLoader().openTextFile("Config/missing"));
    }
}
