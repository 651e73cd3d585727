/*
 * Defines a cloud-saved object holding an int, two strings, two PlayerDataList collections and a
 * nested ExampleClassB. Each setter stores its field and passes the new value to OnDataChanged
 * under a one-letter key. GetDataToCloud writes every field under the same keys, and ReadCloudData
 * reads them back. The key strings must match in all three places, or a saved value lands in the
 * wrong field or is never read.
 */
using System;
using SimpleJSON;
using UnityEngine;

//An example class that stores simple fields, two lists and an ExampleClassB object

[Serializable]
public class ExampleClassA : PlayerDataSerializable
{
    private int primitiveInt = 0;
    private string firstname = "empty";
    private string name = "empty";
    /// <summary>
    /// Both list fields stay null after either constructor until InitWithDefaults or ReadCloudData
    /// assigns them.
    /// </summary>
    private PlayerDataList<ExampleClassB> arrayClass;
    private PlayerDataList<int> arrayPrimitives;
    private ExampleClassB classB = new ExampleClassB();

    public ExampleClassA()
    { }

    public ExampleClassA(JSONNode node, string key) : base(node, key)
    { }

    public int B
    {
        get { return primitiveInt; }
        set
        {
            primitiveInt = value;
            OnDataChanged("b", primitiveInt);
        }
    }
    public string C
    {
        get { return firstname; }
        set
        {
            firstname = value;
            OnDataChanged("c", C);
        }
    }
    public PlayerDataList<ExampleClassB> D
    {
        get { return arrayClass; }
        set
        {
            arrayClass = value;
            OnDataChanged("d", arrayClass);
        }
    }
    public string E
    {
        get { return name; }
        set
        {
            name = value;
            OnDataChanged("e", name);
        }
    }
    public PlayerDataList<int> F
    {
        get { return arrayPrimitives; }
        set
        {
            arrayPrimitives = value;
            OnDataChanged("f", arrayPrimitives);
        }
    }
    public ExampleClassB G
    {
        get { return classB; }
        set
        {
            classB = value;
            OnDataChanged("g", classB);
        }
    }

    /// <summary>
    /// Uses the public setters, so every default also goes through OnDataChanged. The two list
    /// entries get B values 0 and 1 through ExampleClassB's own setter.
    /// </summary>
    protected override void InitWithDefaults()
    {
        B = 0;
        C = "empty";
        E = "empty";
        D = new PlayerDataList<ExampleClassB>();
        D.Add(new ExampleClassB());
        D.Add(new ExampleClassB());

        D[0].B = 0;
        D[1].B = 1;
        F = new PlayerDataList<int>();
        G = new ExampleClassB();
    }

    protected override void GetDataToCloud()
    {
        AddToContainer("b", primitiveInt);
        AddToContainer("c", firstname);
        AddToContainer("d", arrayClass);
        AddToContainer("e", name);
        AddToContainer("f", arrayPrimitives);
        AddToContainer("g", classB);
    }

    /// <summary>
    /// Each field is passed to Get as its own fallback argument. Fields are assigned directly,
    /// bypassing the setters, so nothing goes through OnDataChanged while loading.
    /// </summary>
    protected override void ReadCloudData()
    {
        primitiveInt = Get("b", primitiveInt);
        firstname = Get("c", firstname);
        arrayClass = Get("d", arrayClass);
        name = Get("e", name);
        arrayPrimitives = Get("f", arrayPrimitives);
        classB = Get("g", classB);
    }

}
