/*
 * Defines a cloud-saved object holding a bool, an int and a nested ExampleClassC, with the keys
 * "a", "b" and "c" used alike in the setters, GetDataToCloud and ReadCloudData.
 */
using System;
using SimpleJSON;
using UnityEngine;

//An example  of class which we are going to use in further. This class store class C object

public class ExampleClassB : PlayerDataSerializable
{
    private bool boolPropery = false;
    /// <summary>
    /// Starts at -1 here, while InitWithDefaults resets it to 0.
    /// </summary>
    private int primitivePublicField = -1;

    private ExampleClassC classC = new ExampleClassC();

    public ExampleClassB()
    { }
    public ExampleClassB(JSONNode node, string key) : base(node, key)
    { }

    public bool A
    {
        get { return boolPropery; }
        set
        {
            boolPropery = value;
            OnDataChanged("a", boolPropery);
        }
    }
    public int B
    {
        get { return primitivePublicField; }
        set
        {
            primitivePublicField = value;
            OnDataChanged("b", primitivePublicField);
        }
    }
    public ExampleClassC C
    {
        get { return classC; }
        set
        {
            classC = value;

            OnDataChanged("c", classC);
        }
    }

    /// <summary>
    /// Writes fields directly, so unlike ExampleClassA nothing is reported for this object's own
    /// fields. The fresh ExampleClassC gets a B from Unity's int Random.Range, which excludes the
    /// upper bound, so the value is 0 to 99.
    /// </summary>
    protected override void InitWithDefaults()
    {
        boolPropery = false;
        primitivePublicField = 0;
        classC = new ExampleClassC();
        classC.B = UnityEngine.Random.Range(0, 100);
    }

    protected override void GetDataToCloud()
    {
        AddToContainer("a", boolPropery);
        AddToContainer("b", primitivePublicField);
        AddToContainer("c", classC);
    }

    protected override void ReadCloudData()
    {
        boolPropery = Get("a", boolPropery);
        primitivePublicField = Get("b", primitivePublicField);
        classC = Get("c", classC);
    }
}
