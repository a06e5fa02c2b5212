/*
 * Tests model downloads and the 3D view for table r1-1. After loading, every product but p5
 * reports a completed download, and view3D puts one scaled clone under Model. A missing model logs
 * a 404 to standard error and adds no child. showCube and viewModel switch between cube and model.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModelTests
{
    static GameObject Find(string path) => Program.Find(path);

    [Fact]
    public void ModelsDownloadAndView3DShowsTheProductsModel()
    {
        App.LoadTable("table-r1-1");
        App.Run("wait 1");
        // p5 stays at status "0" while every other product reaches completed at 100.
        Assert.All(App.Food.itemList.Where(i => i.h_id != "p5"), i => Assert.Equal(("completed", 100f), (i.download_status, i.download_percentage)));
        Assert.Equal("0", App.Food.itemList.Single(i => i.h_id == "p5").download_status);
        Assert.Equal("80", App.Text("ModelPercent"));

        App.Run("call Manager view3D");
        Assert.Equal("Model\n  PaneerTikka_3(Clone)\n", App.Run("show Model"));
        Assert.Equal(0.1f, Find("Model").transform.GetChild(0).localScale.x);
        Assert.False(Find("Cube").activeSelf);
        Assert.True(Find("ViewCube").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnlyThisPlatformsModelUnknownModelNoModelAndBackToTheCube()
    {
        App.LoadTable("table-r1-1");
        Assert.Equal("mdl-p1-3", App.Manager.hotres.result.categories[0].products[0].modals.Single().uuid);

        var log = new StringWriter();
        var stderr = Console.Error;
        // Standard error is swapped for a writer around the load so the 404 text can be read. It
        // is restored before the asserts.
        Console.SetError(log);
        App.Food.loadModel(App.Manager.apiUrl + "api/v1/download/modal/mdl-none", "load");
        Engine.Frames(3);
        Console.SetError(stderr);
        Assert.Contains("404", log.ToString());
        Assert.Equal(0, Find("Model").transform.childCount);

        App.Run("click Accordion/1/1", "call Manager view3D");
        // The product at Accordion/1/1 has no model, so view3D leaves show3D false and Model
        // empty.
        Assert.False(App.Food.show3D);
        Assert.Equal(0, Find("Model").transform.childCount);

        App.Run("click Accordion/0/1", "call Manager view3D", "call Manager showCube");
        Assert.True(Find("Cube").activeSelf && Find("View3D").activeSelf);
        Assert.False(Find("Model").activeSelf || Find("ViewCube").activeSelf);

        App.Run("call Manager viewModel");
        Assert.True(Find("Model").activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
