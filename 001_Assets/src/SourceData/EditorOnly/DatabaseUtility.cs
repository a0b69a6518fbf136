/*
 * Declares DatabaseUtility as an empty class with no fields or methods.
 */
using UnityEngine;
using System.Xml.Serialization;
using Ionic.Zlib;

public class DatabaseUtility
{

}
