/*
 * Opens one SQLite connection when constructed, creating the data folder and every table if
 * absent, and offers per-table reads and writes. Restaurant and product rows are upserted by
 * primary key. Categories are replaced as a whole, and rest_id and TableLocal each keep a single
 * row. Cart rows count a quantity per product through CreateOrder and ReduceOrder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Models;
using SQLite4Unity3d;
using UnityEngine;

/// <summary>The app's local SQLite database at Application.persistentDataPath/dbName: the restaurant's copy,
/// the cart, and the scanned table.</summary>
public class LocalDataService
{
    private readonly SQLiteConnection _connection;

    public LocalDataService(string dbName)
    {
        // CreateDirectory does nothing when the folder exists, so each construction can call it.
        Directory.CreateDirectory(Application.persistentDataPath);
        _connection = new SQLiteConnection(Path.Combine(Application.persistentDataPath, dbName));
        _connection.CreateTable<RestaurantInfoLocal>();
        _connection.CreateTable<categoriesLocal>();
        _connection.CreateTable<productsLocal>();
        _connection.CreateTable<myOrder>();
        _connection.CreateTable<rest_id>();
        _connection.CreateTable<TableLocal>();
    }

    public void CreateRestaurant(RestaurantInfoLocal restaurant) => _connection.InsertOrReplace(restaurant);

    /// <summary>
    /// Find gives null when no row has that key.
    /// </summary>
    public RestaurantInfoLocal getRestaurant(string hid) => _connection.Find<RestaurantInfoLocal>(hid);

    public void CreateCategories(List<categoriesLocal> categories)
    {
        // Old categories go first, so only the latest list remains.
        _connection.DeleteAll<categoriesLocal>();
        _connection.InsertAll(categories);
    }

    public void DropProducts() => _connection.DeleteAll<productsLocal>();

    /// <summary>
    /// OR REPLACE upserts by h_id; products missing from the list stay until DropProducts clears
    /// them.
    /// </summary>
    public void createProducts(List<productsLocal> products) => _connection.InsertAll(products, "OR REPLACE");

    public productsLocal getProduct(string h_id) => _connection.Find<productsLocal>(h_id);

    public void CreaterestId(rest_id id)
    {
        _connection.DeleteAll<rest_id>();
        _connection.Insert(id);
    }

    /// <summary>
    /// Null when no pair has been stored.
    /// </summary>
    public rest_id GetordersId() => _connection.Table<rest_id>().FirstOrDefault();

    public void CreateTable(TableLocal table)
    {
        _connection.DeleteAll<TableLocal>();
        _connection.Insert(table);
    }

    public Table getTable()
    {
        TableLocal table = _connection.Table<TableLocal>().FirstOrDefault();
        // Only the uuid is carried into a Table; null when no table row exists.
        return table == null ? null : new Table { uuid = table.uuid };
    }

    public myOrder getOrder(string f_id) => _connection.Find<myOrder>(f_id);

    public List<myOrder> Getorders() => _connection.Table<myOrder>().ToList();

    /// <summary>One more of the product: a new cart row with quantity 1, else its quantity + 1.</summary>
    public void CreateOrder(myOrder order)
    {
        // The first add of an f_id inserts quantity 1 whatever the caller set; a second add makes
        // it 2.
        myOrder row = getOrder(order.f_id);
        if (row == null)
        {
            order.quantity = 1;
            _connection.Insert(order);
        }
        else
        {
            row.quantity++;
            _connection.Update(row);
        }
    }

    /// <summary>One less of the product; the row is removed at 0.</summary>
    public void ReduceOrder(myOrder order)
    {
        // Only the argument's f_id is used, and an unknown id is ignored; at quantity 1 the reduce
        // deletes the row.
        myOrder row = getOrder(order.f_id);
        if (row == null)
        {
            return;
        }
        row.quantity--;
        if (row.quantity > 0)
        {
            _connection.Update(row);
        }
        else
        {
            _connection.Delete(row);
        }
    }

    /// <summary>Empties the cart.</summary>
    public myOrder Delete()
    {
        _connection.DeleteAll<myOrder>();
        return null;
    }
}
