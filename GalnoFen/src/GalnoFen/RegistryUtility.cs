/*
 * Copies a registry key tree to a new name under the same parent key, and renames a subkey by
 * copying it and then deleting the original tree. CopyKey creates the destination key and opens
 * the source key. RecurseCopyKey then walks the source depth first, copying each value and
 * recreating each subkey on the destination.
 */
using Microsoft.Win32;

namespace GalnoFen
{
    class RegistryUtility
    {
        public static bool RenameSubKey(RegistryKey parentKey,
                                 string subKeyName,
                                 string newSubKeyName)
        {
            // The copy runs first so that the data exists under the new name before
            // DeleteSubKeyTree removes the old subkey and all of its children.
            CopyKey(parentKey, subKeyName, newSubKeyName);
            parentKey.DeleteSubKeyTree(subKeyName);
            return true;
        }

        public static bool CopyKey(RegistryKey parentKey,
                                  string keyNameToCopy,
                                  string newKeyName)
        {
            //Create new key
            RegistryKey destinationKey = parentKey.CreateSubKey(newKeyName);

            //Open the sourceKey we are copying from
            RegistryKey sourceKey = parentKey.OpenSubKey(keyNameToCopy);

            RecurseCopyKey(sourceKey, destinationKey);

            return true;
        }

        private static void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            //copy all the values
            foreach (string valueName in sourceKey.GetValueNames())
            {
                // DoNotExpandEnvironmentNames keeps expandable strings in their raw form. Passing
                // the value's kind to SetValue writes it back with its original registry type.
                object objValue = sourceKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }

            //For Each subKey 
            //Create a new subKey on destinationKey
            //Call myself 
            foreach (string sourceSubKeyName in sourceKey.GetSubKeyNames())
            {
                RegistryKey sourceSubKey = sourceKey.OpenSubKey(sourceSubKeyName);
                RegistryKey destSubKey = destinationKey.CreateSubKey(sourceSubKeyName);
                RecurseCopyKey(sourceSubKey, destSubKey);
            }
        }
    }
}
