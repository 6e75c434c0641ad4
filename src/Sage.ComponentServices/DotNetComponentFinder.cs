using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Sage.Configuration;
using Sage.Activation;

namespace Sage.ComponentServices
{
	/// <summary>
	/// This object determines the component metadata per category.
	/// </summary>
    [ComVisible( false )]  
    public class DotNetComponentFinder
	{
		#region Static Members
		/// <summary>
		/// Applied by ValidateCategoryName; a name of 101 characters is rejected and one of 100 is
		/// accepted.
		/// </summary>
		public const int MAX_CATEGORY_NAME_SIZE = 100; //Max characters allowed for a categroy name.
        /// <summary>
        /// Checked before "Attribute" is appended, so a 100-character name can grow to 109
        /// characters.
        /// </summary>
        public const int MAX_ATTRIBUTE_NAME_SIZE = 100; //Max characters allowed for a attribute name.
        /// <summary>
        /// Counts characters in the location string as given, before any path normalisation.
        /// </summary>
        public const int MAX_LOCATION_SIZE = 2000; //Max characters allowed for a location.

        /// <summary>Only static members are used.</summary>
        private DotNetComponentFinder()
        {
        }

        /// <summary>
        /// This method returns all of the components that use the same category. You can call this method
        /// to determine the component needs of a given category.
        /// 
        /// The components are identified in the metadata XML format.
        /// 
        /// <b>Example:</b>
        /// 
        /// The categories directory might include the following XML file...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.DerivedClassComponent"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.BasicTestComponent"/>
        ///        <Component ActivationType="COM" ClassID="461c636a-7bbb-40cb-90c0-8d7410698385"/>
        ///        <Component ActivationType="COM" ClassID="86bf8a6c-da8c-4c98-9d0a-9052dcdc6f1e"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85fe7fb9-5b45-4167-8abd-455211b26251"/>
        ///    </Components>
        ///</code>
        ///    
        /// This would result in a category for "SageApp.WebServices" to have the following list of components
        /// to be loaded...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.DerivedClassComponent"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.BasicTestComponent"/>
        ///        <Component ActivationType="COM" ClassID="461c636a-7bbb-40cb-90c0-8d7410698385"/>
        ///        <Component ActivationType="COM" ClassID="86bf8a6c-da8c-4c98-9d0a-9052dcdc6f1e"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85fe7fb9-5b45-4167-8abd-455211b26251"/>
        ///    </Components>
        ///</code>
        ///</summary>
        ///<param name="categoryName">The name of the category to find components for. The name can have wild cards such as the * and ? character.</param>
        ///<returns>A string using the metadata XML format that contains all of the components the category is affliated with..</returns>
        ///<exception cref="System.ArgumentNullException">If the category name is null or empty.</exception>
        ///<exception cref="System.IO.DirectoryNotFoundException">If the folder cannot be found.</exception>
        ///<exception cref="System.UnauthorizedAccessException">If you do not have permission to read a folder or file.</exception>
        public static string ComponentsInCategory(string categoryName)
        {
            // This overload always reads the Categories config folder that Paths resolves.
            return ComponentsInCategory(categoryName, Paths.ConfigSubFolder("Categories"));
        }

        /// <summary>
        /// This method returns all of the components based upon the criteria specified. You can call this
        /// method to specify the components to load when you know which one's are to load instead of purely
        /// depend on the category.
        /// 
        /// The components are identified in the metadata XML format.
        /// 
        /// <b>Example:</b>
        /// 
        /// The folder corresponding to the location criteria might have the following XML file...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="COM" ClassID="bb83e59b-43c2-4eb9-882d-644dee84d87c"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85AADA74-85A7-4785-9C9E-A36A43093532"/>
        ///        <Component ActivationType="COM" ClassID="143F1B3E-FA67-4736-A7E5-0E524126CC36"/>
        ///        <Component ActivationType="COM" ClassID="760C247E-780E-43FF-AC32-D82FB175B2C7"/>
        ///    </Components>
        ///</code>
        ///    
        /// The category of ".NET WebServices" has the following XML file...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.DerivedClassComponent"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.BasicTestComponent"/>
        ///        <Component ActivationType="COM" ClassID="461c636a-7bbb-40cb-90c0-8d7410698385"/>
        ///        <Component ActivationType="COM" ClassID="86bf8a6c-da8c-4c98-9d0a-9052dcdc6f1e"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85fe7fb9-5b45-4167-8abd-455211b26251"/>
        ///    </Components>
        ///</code>
        /// This would result in the component file in the location folder to have the following components to be returned...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="COM" ClassID="bb83e59b-43c2-4eb9-882d-644dee84d87c"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85AADA74-85A7-4785-9C9E-A36A43093532"/>
        ///        <Component ActivationType="COM" ClassID="143F1B3E-FA67-4736-A7E5-0E524126CC36"/>
        ///        <Component ActivationType="COM" ClassID="760C247E-780E-43FF-AC32-D82FB175B2C7"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.DerivedClassComponent"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.BasicTestComponent"/>
        ///    </Components>
        ///</code>
        ///</summary>
        ///<param name="categoryName">The name of the category to find components for. The name can have wild cards such as the * and ? character.</param>
        ///<param name="location">The location of the folder containing the XML files used to resolve the category.</param>
        ///<returns>A string using the metadata XML format that contains all of the components the category is affliated with..</returns>
        ///<exception cref="System.ArgumentNullException">If the category name is null or empty.</exception>
        ///<exception cref="System.IO.DirectoryNotFoundException">If the folder cannot be found.</exception>
        ///<exception cref="System.UnauthorizedAccessException">If you do not have permission to read a folder or file.</exception>
        public static string ComponentsInCategory(string categoryName, string location)
        {
            //Validate the argument.
            ValidateCategoryName(categoryName);
            // The * wild card stands for any run of characters and ? for any one character.
            Regex namePattern = new Regex( "^" + Regex.Escape( categoryName ).Replace( @"\*", ".*" ).Replace( @"\?", "." ) + "$" );
            
            //Get the directory info for the specified location.
            DirectoryInfo info = GetDirectoryInfo(location);

            //An output that is easy to write to.
            StringWriter sw = new StringWriter();
            // The writer is never flushed or closed; the output relies on it passing each write
            // straight to sw.
            XmlTextWriter writer = new XmlTextWriter(sw);
            // The root is written before any file is read, so a folder with no matches still
            // returns an empty Components element.
            writer.WriteStartElement("Components");

            //Iterate the files of this folder.
            foreach( FileInfo file in info.GetFiles( ))
            {
                //Only interested in the xml files.
                if( file.Extension.ToLower() == ".xml" )
                {
                    // Each file has its own try, so one unreadable or malformed file is skipped
                    // and the rest are still read.
                    try
                    {
                        //Load the xml document.
                        XmlDocument doc = new XmlDocument();
                        // Any xml file in the folder is loaded, whatever its root element, and
                        // only matching paths contribute.
                        doc.Load( file.FullName );

                        //Select the named categories of the .NET components in the xml document; COM entries are left to the COM lister.
                        XmlNodeList list = doc.SelectNodes( "//Components/Component[not(@ActivationType) or @ActivationType='DOT_NET']/Category[@Name]" );

                        //Add all of the components that are found to the output stream is ComponentActivationType of DotNet.
                        foreach( XmlNode node in list )
                        {
                            // The match is a Category element, so its parent is the Component
                            // entry that gets written out.
                            XmlNode componentNode = node.ParentNode;

                            // Every match sits under a Component element, so only the category
                            // name decides.
                            if( componentNode  != null && namePattern.IsMatch( node.Attributes["Name"].Value ) )
                            {
                            //We found a component. Add it the output stream.
                                writer.WriteStartElement( "Component" );
                                // Only entries marked DOT_NET or not marked at all are selected, so
                                // each is written as DOT_NET.
                                writer.WriteAttributeString( "ActivationType" , "DOT_NET" );
                                // If this helper throws partway through an entry, the catch skips
                                // the rest of the file and leaves that element open.
                                writer.WriteAttributeString( "Assembly", ActivationTypeNode.GetAssemblyAttributeValue(componentNode ) );
                                // A component listed under several matching Category children is
                                // written once for each match.
                                writer.WriteAttributeString( "Type", ActivationTypeNode.GetTypeAttributeValue(componentNode) );

                                //This is an optional argument, but for all intents and purposes we would
                                //normally want to write out the codebase attribute..
                                if( componentNode.Attributes.GetNamedItem( "Codebase" ) != null)
                                {
                                    // Codebase is copied only when the source entry has that
                                    // attribute, so the output has it only where the input does.
                                    writer.WriteAttributeString( "Codebase", ActivationTypeNode.GetCodebaseAttributeValue(componentNode ) );
                                }

                                // Entries follow file enumeration order and then document order
                                // within each file.
                                writer.WriteEndElement();
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        // The message is saved but never used; the error is dropped and the next
                        // file is tried.
                        string s = e.Message;
                        //Ignore this exception. Not interested if the format is invalid. 
                        //We only interested in those that we can assume are in the correct format.
                    }
                }
            }
            // This closes the root; it must run after the loop or the returned XML is left
            // unterminated.
            writer.WriteEndElement();

            // No XML declaration is written, so the string starts with the Components element.
            return sw.ToString();
        }

        /// <summary>
        /// Finds the components in the component server's application directory with the criteria specified.
        /// 
        /// The components are identified in the metadata XML format.
        /// 
        /// <b>Example:</b>
        /// 
        /// The "HelloWorld.dll" has the following attribute...
        ///
        ///<code>
        ///   [ComponentCategory("WebService")]
        ///   public class Hello
        ///   {
        ///      //code goes here...
        ///   }
        ///</code>
        /// 
        /// If we had called ComponentsWithAttribute("ComponentCategory"), the resulting metadata XML would
        /// be the following...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="DOT_NET" Assembly="HelloWorld" Type="HelloWorld.Hello"/>
        ///    </Components>
        ///</code>
        ///</summary>
        ///<param name="attributeName">The name of the attribute to find components for. This value might include the full namespace or even just the attribute name.</param>
        ///<returns>A string using the metadata XML format that contains all of the components the attribute is affliated with.</returns>
        ///<exception cref="System.ArgumentNullException">If the attribute name is null or empty.</exception>
        ///<exception cref="System.IO.DirectoryNotFoundException">If the folder cannot be found.</exception>
        ///<exception cref="System.UnauthorizedAccessException">If you do not have permission to read a folder or file.</exception>
        public static string ComponentsWithAttribute(string attributeName)
        {
            // The default search folder is the application base directory of the current
            // AppDomain.
            return ComponentsWithAttribute( attributeName, AppDomain.CurrentDomain.BaseDirectory);
        }
        
        /// <summary>
        /// Finds the components in the specified folder with the criteria specified.
        /// 
        /// The components are identified in the metadata XML format.
        /// 
        /// <b>Example:</b>
        /// 
        /// The "HelloWorld.dll" has the following attribute...
        ///
        ///<code>
        ///   [ComponentCategory("WebService")]
        ///   public class Hello
        ///   {
        ///      //code goes here...
        ///   }
        ///</code>
        /// 
        /// If we had called ComponentsWithAttribute("ComponentCategory"), the resulting metadata XML would
        /// be the following...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="DOT_NET" Assembly="HelloWorld" Type="HelloWorld.Hello"/>
        ///    </Components>
        ///</code>
        ///</summary>
        ///<param name="attributeName">The name of the attribute to find components for. This value might include the full namespace or even just the attribute name.</param>
        ///<param name="location">The location of the folder containing the assemblies to search.</param>
        ///<returns>A string using the metadata XML format that contains all of the components the attribute is affliated with.</returns>
        ///<exception cref="System.ArgumentNullException">If the attribute name is not defined or empty.</exception>
        ///<exception cref="System.IO.DirectoryNotFoundException">If the folder cannot be found.</exception>
        ///<exception cref="System.UnauthorizedAccessException">If you do not have permission to read a folder or file.</exception>
        public static string ComponentsWithAttribute(string attributeName, string location)
        {
            //Validate the argument.
            attributeName = ValidAttributeArgument( attributeName );
            
            //Get the directory info for the specified location.
            DirectoryInfo info = GetDirectoryInfo(location);

            //An output that's easy to write to.
            StringWriter sw = new StringWriter();
            // As with the category search, the output relies on writes reaching sw without an
            // explicit flush.
            XmlTextWriter writer = new XmlTextWriter(sw);
            // The root is written before scanning, so a folder with no matches still returns an
            // empty Components element.
            writer.WriteStartElement("Components");

            //Iterate the files of this folder.
            foreach( FileInfo file in info.GetFiles( ))
            {
                //Only interested in the dll files.
                if( file.Extension.ToLower() == ".dll" )
                {
                    // An unloadable dll or type-load failure skips the whole file, including
                    // matches already found in it.
                    try
                    {
                        //Load the assembly.
                        Assembly assembly = Assembly.LoadFrom( file.FullName );
                        
                        //Iterate all of the types.
                        foreach( Type typeInfo in assembly.GetExportedTypes() )
                        {
                            //Attribute this type has.
                            foreach( Attribute attribute in typeInfo.GetCustomAttributes( false ) )
                            {
                                // The short or the full type name is compared, so a short name
                                // matches attributes of that name in every namespace.
                                if( attribute.GetType().Name == attributeName || attribute.GetType().FullName == attributeName )
                                {
                                    //We found a component. Add it the output stream.
                                    writer.WriteStartElement( "Component" );
                                    // Entries carry no Codebase, so the assembly has to be
                                    // resolvable by its name alone.
                                    writer.WriteAttributeString( "ActivationType" , "DOT_NET" );
                                    // Only the simple assembly name is written, without version or
                                    // public key.
                                    writer.WriteAttributeString( "Assembly", assembly.GetName().Name);
                                    // A type carrying the attribute more than once is written once
                                    // for each instance.
                                    writer.WriteAttributeString( "Type", typeInfo.FullName);

                                    // Inherited attributes are not seen, because
                                    // GetCustomAttributes is called with false.
                                    writer.WriteEndElement();
                                }
                            }
                        }
                    }
                    catch(Exception)
                    {
                        //Ignore this exception.
                    }
                }
            }
            // Closing the root must come after the loop so the returned XML is complete.
            writer.WriteEndElement();

            // Assemblies loaded during the scan stay loaded in the AppDomain after this returns.
            return sw.ToString();
        }

        /// <summary>
        /// Finds the components in the component server's application directory with the type.
        /// 
        /// The components are identified in the metadata XML format.
        /// 
        /// <b>Example:</b>
        /// 
        /// <code>
        /// ComponentsOfType( typeof( IService ) );
        /// </code>
        /// 
        /// This would return the following assembly if the Sage.ComponentService assembly was scanned:
        /// 
        /// 
        /// <code>
        /// <Component ActivationType="DOT_NET" Assembly="Sage.ComponentService" Type="Sage.ComponentService.ReactorService"/>
        /// </code>
        ///</summary>
        ///<param name="componentType">The base class or interface of the component to find.</param>
        ///<returns>A string using the metadata XML format that contains all of the components.</returns>
        ///<exception cref="System.ArgumentNullException">If the component type is null or empty.</exception>
        ///<exception cref="System.IO.DirectoryNotFoundException">If the folder cannot be found.</exception>
        ///<exception cref="System.UnauthorizedAccessException">If you do not have permission to read a folder or file.</exception>
        public static string ComponentsOfType( Type componentType )
        {
            // The default search folder is the application base directory of the current
            // AppDomain.
            return ComponentsOfType( componentType, AppDomain.CurrentDomain.BaseDirectory);
        }
        
        /// <summary>
        /// Finds the components in the specified folder with the type.
        /// 
        /// The components are identified in the metadata XML format.
        /// 
        /// <b>Example:</b>
        /// 
        /// <code>
        /// ComponentsOfType( typeof( IService ), @"\Foo\MyPath" );
        /// </code>
        /// 
        /// This would return the following assembly if the Sage.ComponentService assembly was scanned:
        /// 
        /// 
        /// <code>
        /// <Component ActivationType="DOT_NET" Assembly="Sage.ComponentService" Type="Sage.ComponentService.ReactorService"/>
        /// </code>
        ///</summary>
        ///<param name="componentType">The base class or interface of the component to find.</param>
        ///<param name="location">The location of the folder containing the assemblies to search.</param>
        ///<returns>A string using the metadata XML format that contains all of the components.</returns>
        ///<exception cref="System.ArgumentNullException">If the type is not defined or empty.</exception>
        ///<exception cref="System.IO.DirectoryNotFoundException">If the folder cannot be found.</exception>
        ///<exception cref="System.UnauthorizedAccessException">If you do not have permission to read a folder or file.</exception>
        public static string ComponentsOfType(Type componentType, string location)
        {
            //Validate the argument.
            ValidateComponentIsClassOrInterface(componentType);
            
            //Get the directory info for the specified location.
            DirectoryInfo info = GetDirectoryInfo(location);

            //An output that's easy to write to.
            StringWriter sw = new StringWriter();
            // The output again relies on writes reaching sw without an explicit flush.
            XmlTextWriter writer = new XmlTextWriter(sw);
            // The root is written first, so no matches gives an empty Components element.
            writer.WriteStartElement("Components");

            //Iterate the files of this folder.
            foreach( FileInfo file in info.GetFiles( ))
            {
                //Only interested in the dll files.
                if( file.Extension.ToLower() == ".dll" )
                {
                    // A failure anywhere in a dll skips that file; output already written for it
                    // is kept.
                    try
                    {
                        //Load the assembly.
                        Assembly assembly = Assembly.LoadFrom( file.FullName );
                        
                        //Iterate all of the types.
						foreach( Type typeInfo in assembly.GetExportedTypes() ) 
                        {
							// The type itself is not its own base, so componentType is not listed
							// unless it also implements itself as an interface.
							if( TypeIsDerivedFrom( componentType, typeInfo ) )
                            {
                                //We found a component that is a derived class. Add it the output stream.
                                writer.WriteStartElement( "Component" );
                                // Both branches write the same entry; the else-if only keeps a
                                // type from being listed twice.
                                writer.WriteAttributeString( "ActivationType" , "DOT_NET" );
                                // Only the simple assembly name is written, without version or
                                // public key.
                                writer.WriteAttributeString( "Assembly", assembly.GetName().Name);
                                // Nested types appear with their full names, which use '+' as the
                                // separator.
                                writer.WriteAttributeString( "Type", typeInfo.FullName);

                                // Abstract classes and interfaces that qualify are listed too;
                                // nothing filters for creatable types.
                                writer.WriteEndElement();
                            }
                            else if( TypeImplementsInterface( componentType, typeInfo ) )
                            {
								//We found a component that is an interface implementation. Add it the output stream.
								writer.WriteStartElement( "Component" );
								// A derived interface is listed here as well, because
								// GetInterfaces on an interface returns its base interfaces.
								writer.WriteAttributeString( "ActivationType" , "DOT_NET" );
								// Only the simple assembly name is written.
								writer.WriteAttributeString( "Assembly", assembly.GetName().Name);
								// Full names are used so the entry can be resolved with the
								// assembly name.
								writer.WriteAttributeString( "Type", typeInfo.FullName);
									
								// Each qualifying type is written once per assembly scanned.
								writer.WriteEndElement();
                            }
                        }
                    }
                    catch(Exception)
                    {
                        //Ignore this exception.
                    }
                }
            }
            writer.WriteEndElement();

            return sw.ToString();
        }

		///<summary>
		///Returns true if the specified type is a derived class of the base type.
		///</summary>
		///<param name="baseClass">The base class to test.</param>
		///<param name="type">The derived class to test.</param>
		///<returns>True if the derived class inherits the specified based class.</returns>

		private static bool TypeIsDerivedFrom( Type baseClass, Type type )
		{
			// Types are compared by full name, so the same name loaded from two different
			// assemblies still counts as a match.
			bool found = false;
			
			// The walk starts at the base, so a type never matches itself; for an interface
			// BaseType is null and the loop does not run.
			for( Type basetype = type.BaseType; basetype != null; basetype = basetype.BaseType )
			{
				// A generic type definition has a full name, but a base built from generic
				// parameters can have a null full name, which never matches.
				if( basetype.FullName == baseClass.FullName )
				{
					// One match is enough, so the search stops at the first base with that name.
					found = true;
					// Breaking early only saves work; the result is the same.
					break;
				}
			}
			// System.Object as baseClass matches every class, because every class chain passes
			// through it.
			return( found );
		}

		///<summary>
		///Returns true if the specified type implements the interface.
		///</summary>
		///<param name="interfaceType">The interface to test.</param>
		///<param name="type">The interface implementing type to test.</param>
		///<returns>True if the type implements the specified interface.</returns>

		private static bool TypeImplementsInterface(Type interfaceType, Type type)
		{
			// The name comparison means an interface with the same full name from another assembly
			// also matches.
			bool found = false;
			
			// GetInterfaces includes interfaces inherited from base types and from base
			// interfaces.
			foreach( Type typeinterface in type.GetInterfaces() )
			{
				// Open generic interfaces and constructed ones have different full names, so they
				// do not match each other.
				if( typeinterface.FullName == interfaceType.FullName )
				{
					// One match is enough, so the search stops here.
					found = true;
					// Breaking early only saves work; the result is the same.
					break;
				}
			}

			// The result is false when the type implements no interfaces.
			return( found );
		}

        ///<summary>Validtes the component as being a class or interface.</summary>
        private static void ValidateComponentIsClassOrInterface( Type componentType )
        {
            // Checked first so the member accesses below never see null.
            if( componentType == null )
            {
                // The argument name "componentType" is given to the exception so callers know
                // which parameter was wrong.
                throw new ArgumentNullException("componentType", Strings.NullComponentType );
            }

            // Value types, including structs and enums, are turned away; only classes and
            // interfaces can be searched.
            if(!componentType.IsClass && !componentType.IsInterface)
            {
				// ArgumentException takes the message first and the parameter name second, the
				// reverse of ArgumentNullException.
				throw new ArgumentException( Strings.InvalidTypeOnlyClassOrInterfaceCanBeSearched, "componentType" );
            }
        }
        
        /// <summary>Validates the category name as not being null or empty and does not exceed the max size.</summary>
        private static void ValidateCategoryName( string categoryName )
        {
            // An empty name is reported as ArgumentNullException, the same as null, so callers
            // catch one exception type for both.
            if( categoryName == null || categoryName.Length == 0 )
            {
                // The argument name "categoryName" is given to the exception so callers know which
                // parameter was wrong.
                throw new ArgumentNullException("categoryName", Strings.EmptyOrNullCategoryName );
            }

            // The limit is inclusive: a length of exactly 100 passes.
            if( categoryName.Length > MAX_CATEGORY_NAME_SIZE)
            {
                // The actual length is passed as the exception value, so 120 shows up as "120".
                throw new ArgumentOutOfRangeException("categoryName", categoryName.Length.ToString(), 
                    String.Format( Strings.MaximumOfCharactersIsAllowedForCategoryNameFormat, MAX_CATEGORY_NAME_SIZE ));
            }
        }

        /// <summary>Validates the attribute name as not being null or empty and does not exceed the max size.</summary>
        private static string ValidAttributeArgument( string attributeName )
        {
            // Empty is treated the same as null and reported as ArgumentNullException.
            if( attributeName == null || attributeName.Length == 0 )
            {
                // The argument name "attributeName" is given to the exception so callers know
                // which parameter was wrong.
                throw new ArgumentNullException("attributeName", Strings.EmptyOrNullAttributeName );
            }

            // The limit is inclusive and checked before the suffix is added.
            if( attributeName.Length > MAX_ATTRIBUTE_NAME_SIZE)
            {
				// The actual length is passed as the exception value.
				throw new ArgumentOutOfRangeException("attributeName", attributeName.Length.ToString(), 
					String.Format( Strings.MaximumOfCharactersIsAllowedForAttributeNameFormat, MAX_ATTRIBUTE_NAME_SIZE ));
            }
            
            //Append the word Attribute to the string if the string does not end with it.
            if( !attributeName.EndsWith("Attribute"))
            {
                // "ComponentCategory" becomes "ComponentCategoryAttribute", matching the class
                // name used by the comparison; the check is case-sensitive.
                attributeName = attributeName + "Attribute";
            }

            // The caller must use this returned value, since strings are immutable and the
            // parameter is not changed.
            return attributeName;
        }
        
        /// <summary>Validates the location name as not being null or empty and does not exceed the max size. Returns the DirectoryInfo for the specified location.</summary>
        private static DirectoryInfo GetDirectoryInfo(string location)
        {
            //Validate the argument.
            if( location == null || location.Length == 0 )
            {
                // Every search goes through this method, so an empty location fails here before
                // any file is read.
                throw new ArgumentNullException("location", Strings.EmptyOrNullLocation );
            }

            // The limit is inclusive: a location of exactly 2000 characters passes.
            if( location.Length > MAX_LOCATION_SIZE)
            {
                // The actual length is passed as the exception value.
                throw new ArgumentOutOfRangeException("location", location.Length.ToString(), 
                    String.Format( Strings.MaximumOfCharactersAllowedForLocationFormat, MAX_LOCATION_SIZE ));
            }

            // A relative location resolves against the current working directory.
            DirectoryInfo info = new DirectoryInfo( location );
            
            // A missing folder throws ArgumentException here, not DirectoryNotFoundException.
            if( !info.Exists )
            {
                    // The exception names "location" as the bad argument.
                    throw new ArgumentException(Strings.InvalidPath, "location" );
            }
            // The folder can still vanish before GetFiles runs, and that call would then throw.
            return info;
        }
        #endregion
	}
}
