/*
 * Wraps one WMI method on the first instance of a class in the local root\wmi namespace. The
 * constructor finds the instance and fetches parameter objects, the indexer's setter fills inputs,
 * InvokeMethod runs the call, and the getter reads its outputs. Before the first call the getter
 * reads the object fetched in the constructor. Failures are caught and printed to the console,
 * leaving instance null (IsValid false) or making the getter return 0.
 */
using System;
using System.Runtime.CompilerServices;
using System.Management;

namespace StrTable
{
	public class WMIControl
	{
		protected ManagementObject instance;
		protected ManagementBaseObject inParams;
		protected ManagementBaseObject outParams;

		protected string ClassName;
		protected string MethodName;

		public WMIControl(string inClassName, string inMethodName)
		{
			ClassName = inClassName;
			MethodName = inMethodName;

			try
			{
				instance = GetClass(ClassName);
				// If GetClass found nothing, instance is null and this throws, which the catch
				// below reports.
				inParams = instance.GetMethodParameters(MethodName);
				outParams = instance.GetMethodParameters(MethodName);
			}
			catch{
				System.Console.WriteLine("Error! Cannot find " + ClassName + " " + MethodName);
			}
		}

		public object this[string str]
		{
			get
			{
				try
				{
					return outParams[str];
				}
				catch (Exception)
				{
					// Any failure, such as null outParams or an unknown name, gives a boxed int 0
					// rather than an exception.
					return 0;
				}
			}

			set
			{
				try
				{
					// Names the method does not take are ignored silently.
					inParams[str] = value;
				}
				catch (Exception)
				{

				}
			}

		}

		protected ManagementObject GetClass(string name)
		{
			try
			{
				ManagementClass managementClass = new ManagementClass(name);
				managementClass.Scope = new ManagementScope("\\\\.\\root\\wmi");

				// Returns the first instance found; the using blocks dispose the class and the
				// collection on the way out, and null comes back when there is none.
				using (managementClass)
				using (ManagementObjectCollection instances = managementClass.GetInstances())
					foreach (ManagementObject instance in instances)
						return instance;
			}
			catch (Exception)
			{
				System.Console.WriteLine("Error! GetClass : " + ClassName + " " + MethodName);
			}

			return null;
		}

		public void InvokeMethod() 
		{
			
			// Without an instance the call is skipped and outParams keeps its earlier value.
			if (instance == null)
				return;

			try
			{
				outParams = instance.InvokeMethod(MethodName, inParams, null);
				GC.Collect();
			}
			catch(Exception)
			{
				// No result: reading any name now gives 0, not the last call's values.
				outParams = null;
				System.Console.WriteLine("Error! InvokeMethod : " + ClassName + " " + MethodName);
			}
		}

		public bool IsValid
		{
			get
			{
				if (instance == null)
					return false;

				return true;
			}
		}
	}
}
