using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations.Schema;

public static class ReflectionProperty
{
    /// <summary>
    /// Get class property value by name.
    /// </summary>
    /// <param name="obj">Object</param>
    /// <param name="propName">Property name</param>
    /// <returns>Value of the property</returns>
    public static object GetPropValue(this object obj, string propName)
    {
        if (obj == null)
        {
            throw new ArgumentNullException(nameof(obj));
        }

        if (string.IsNullOrWhiteSpace(propName))
        {
            throw new ArgumentNullException(nameof(propName));
        }

        Type objType = obj.GetType();
        // The lookup ignores case and includes non-public instance properties, so "name" and
        // "Name" find the same member, and static properties are never found.
        PropertyInfo propInfo = objType.GetProperty(propName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic) ?? throw new MissingMemberException(objType.FullName, propName);
        return propInfo.GetValue(obj);
    }

    /// <summary>
    /// Set the value of a property in a class by name.
    /// </summary>
    /// <param name="obj">Object that contains the property</param>
    /// <param name="propName">Property name</param>
    /// <param name="value">The new value of the property</param>
    public static void SetPropValue(this object obj, string propName, object value)
    {
        if (obj == null)
        {
            throw new ArgumentNullException(nameof(obj));
        }

        if (string.IsNullOrWhiteSpace(propName))
        {
            throw new ArgumentNullException(nameof(propName));
        }

        Type objType = obj.GetType();
        PropertyInfo propInfo = objType.GetProperty(propName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic) ?? throw new MissingMemberException(objType.FullName, propName);
        if (!propInfo.CanWrite)
        {
            throw new InvalidOperationException($"Property '{propName}' is not writable.");
        }

        // Handle nullable types
        Type propertyType = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;
        // A null value skips conversion and is written as is, which throws for a non-nullable
        // value-type property.
        object safeValue = value;

        // Values that already fit the property type, including subclasses, are set as they are.
        // Only others go through Convert.ChangeType, so an int can fill a long property, but a
        // type without IConvertible support throws here.
        if (value != null && !propertyType.IsInstanceOfType(value))
        {
            safeValue = Convert.ChangeType(value, propertyType);
        }

        propInfo.SetValue(obj, safeValue);
    }

    /// <summary>
    /// Get class field value by name.
    /// </summary>
    /// <param name="obj">Object</param>
    /// <param name="fieldName">Field name</param>
    /// <returns>Value of the field</returns>
    public static object GetFieldValue(this object obj, string fieldName)
    {
        Type objType = obj.GetType();
        // Unlike the property helpers, obj and fieldName are not checked first, so a null obj
        // fails with NullReferenceException instead of ArgumentNullException.
        FieldInfo fieldInfo = objType.GetField(fieldName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic) ?? throw new MissingFieldException(objType.FullName, fieldName);
        return fieldInfo.GetValue(obj);
    }

    /// <summary>
    /// Set the value of a field in a class by name.
    /// </summary>
    /// <param name="obj">Object that contains the field</param>
    /// <param name="fieldName">Field name</param>
    /// <param name="value">The new value of the field</param>
    public static void SetFieldValue(this object obj, string fieldName, object value)
    {
        Type objType = obj.GetType();
        FieldInfo fieldInfo = objType.GetField(fieldName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic) ?? throw new MissingFieldException(objType.FullName, fieldName);
        fieldInfo.SetValue(obj, value);
    }

    /// <summary>
    /// Get The table name of a type.
    /// </summary>
    /// <param name="type">C# Class </param>
    /// <returns>SQL Table name</returns>
    public static string GetTableName(this Type type)
    {

        // Inherited Table attributes count too, so a subclass of a mapped class reports its base's
        // table name. Without the attribute, the plain class name is used with no namespace and no
        // pluralizing.
        if (type.GetCustomAttributes(typeof(TableAttribute), true).FirstOrDefault() is not TableAttribute tableAttribute)
        {
            return type.Name;
        }

        return tableAttribute.Name;
    }


}
