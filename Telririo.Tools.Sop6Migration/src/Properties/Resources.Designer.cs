namespace Telririo.Tools.Sop6Migration.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telririo.Tools.Sop6Migration.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Telririo Office project files (*{0}, *.sop6, *{1})|*{0};*.sop6;*{1}.
        /// </summary>
        internal static string Sop6MigrationViewModel_FileFilter_TelririoSopFiles {
            get {
                return ResourceManager.GetString("Sop6MigrationViewModel_FileFilter_TelririoSopFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No files were found for the migration..
        /// </summary>
        internal static string Sop6MigrationViewModel_RunMigrationError_NoFilesFoundForMigration {
            get {
                return ResourceManager.GetString("Sop6MigrationViewModel_RunMigrationError_NoFilesFoundForMigration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please select a valid file..
        /// </summary>
        internal static string SopConverterViewModel_CheckPrecondition_PleaseSelectAValidFile {
            get {
                return ResourceManager.GetString("SopConverterViewModel_CheckPrecondition_PleaseSelectAValidFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Migrate.
        /// </summary>
        internal static string Sop6MigrationViewModel_WorkActionName_MigrateFileToSop6 {
            get {
                return ResourceManager.GetString("Sop6MigrationViewModel_WorkActionName_MigrateFileToSop6", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Migrates office project files (.sop, .sop6, .soa), or all files of a folder, to the chosen office version..
        /// </summary>
        internal static string Sop6MigrationViewModel_ToolDescriptionLabel_WillConvertFileOrFolder {
            get {
                return ResourceManager.GetString("Sop6MigrationViewModel_ToolDescriptionLabel_WillConvertFileOrFolder", resourceCulture);
            }
        }
    }
}
