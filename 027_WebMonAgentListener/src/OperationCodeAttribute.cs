/*
 * MEF metadata attribute that tags an operation processor class with the integer operation code it
 * handles.
 */
using System;
using System.ComponentModel.Composition;


namespace WebMon.AgentListener
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public class OperationCodeAttribute : Attribute
    {
        public int OperationCode { get; set; }
    }
}
