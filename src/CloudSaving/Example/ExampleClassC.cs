/*
 * Defines the innermost cloud-saved object, a bool and an int under keys "a" and "b", with setters
 * that report changes and overrides that write and read the same keys.
 */
using SimpleJSON;

//An example  of class which we are going to use in further. This class stores a bool and an int

public class ExampleClassC : PlayerDataSerializable
{
    private bool C_boolPropery = false;
    private int C_primitivePublicField = -1;

    public ExampleClassC()
    { }
    public ExampleClassC(JSONNode node, string key) : base(node, key)
    { }


    public bool A
    {
        get { return C_boolPropery; }
        set
        {
            C_boolPropery = value;
            OnDataChanged("a", C_boolPropery);
        }
    }
    public int B
    {
        get { return C_primitivePublicField; }
        set
        {
            C_primitivePublicField = value;
            OnDataChanged("b", C_primitivePublicField);
        }
    }

    /// <summary>
    /// Resets to false and 0, replacing the -1 the int field starts with.
    /// </summary>
    protected override void InitWithDefaults()
    {
        C_boolPropery = false;
        C_primitivePublicField = 0;
    }

    protected override void GetDataToCloud()
    {
        AddToContainer("a", C_boolPropery);
        AddToContainer("b", C_primitivePublicField);
    }

    /// <summary>
    /// Assigns fields directly, so no OnDataChanged call happens here.
    /// </summary>
    protected override void ReadCloudData()
    {
        C_boolPropery = Get("a", C_boolPropery);
        C_primitivePublicField = Get("b", C_primitivePublicField);
    }
}
