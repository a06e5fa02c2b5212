/*
 * Checks the cart table in a fresh data folder. Adding one product twice counts 1 then 2, each
 * reduce takes one off, and at zero the row goes. A second service on the same file reads the same
 * count.
 */
using System.IO;
using Models;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LocalDataServiceTests
{
    [Fact]
    public void CartRowsGrowShrinkAndGoAtZero()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var cart = new LocalDataService("goar2.db");
        myOrder Paneer() => new myOrder { f_id = "p1", name = "Paneer Tikka", price = 180 };

        cart.CreateOrder(Paneer());
        Assert.Equal(1, cart.getOrder("p1").quantity);
        cart.CreateOrder(Paneer());
        Assert.Equal(2, new LocalDataService("goar2.db").getOrder("p1").quantity);
        cart.ReduceOrder(Paneer());
        Assert.Equal(1, cart.getOrder("p1").quantity);
        cart.ReduceOrder(Paneer());
        Assert.Null(cart.getOrder("p1"));
        Assert.Empty(cart.Getorders());
    }
}
