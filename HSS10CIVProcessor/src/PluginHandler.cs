using System;
using System.Collections.Generic;

using NLog;

using HSUtils;
using HSSmartCardProcessor;
using HSPIVAPIWrapper;
using HSPIVCIVUtils;

namespace HSS10CIVProcessor
{
    /// <summary>
    /// Host-facing entry points that build, hand out and tear down one processor shared by every
    /// caller of this plugin.
    /// </summary>
    public class PluginHandler
    {
        /// <summary>
        /// Set only after InitializeProcessor returns OK and cleared only after
        /// UninitializeProcessor returns OK, so a non-null value always means an initialized
        /// processor.
        /// </summary>
        static private ICIVAPISmartCardProcessor _CIVAPISCardInstance = null;
        static private object _singletonGuard = new object();

        #region Interface methods

        /// <summary>
        /// Performs the common initialization of the DLL from a parameter dictionary passed by the user.
        /// Thhis method is normally called right after the DLL has been loaded and it takes care of all
        /// initialization required by the API DLL.
        /// </summary>
        /// <param name="initializeArguments">Dictionary of strings used to setup environment for the processor.
        /// Must contain a non-empty "PIVCIVLibraryPath" element.
        /// </param>
        /// <param name="outFlags">The flags that the processor requests the host to respect when performing API operations.</param>
        /// <returns>CommonReturnCode</returns>
        public static CommonReturnCode SetupProcessor(Dictionary<string, string> initializeArguments, out SCardProcessorPluginFlags outFlags)
        {
            CommonReturnCode ret = CommonReturnCode.OK;
            SCardProcessorPluginFlags scardProcessorPluginFlags = 0;

            try
            {
                if (initializeArguments == null)
                {
                    throw new CommonException("The dictionary of paramaters is invalid");
                }

                if (!initializeArguments.ContainsKey("PIVCIVLibraryPath") ||
                    String.IsNullOrWhiteSpace(initializeArguments["PIVCIVLibraryPath"]))
                {
                    throw new CommonException("The 'PIVCIVLibraryPath' setting variable is not present or it's value is missing");
                }

                // Check, create and publish all happen under one lock, so two concurrent setup
                // calls can never initialize two processors.
                lock (_singletonGuard)
                {
                    // A second setup call while an instance exists does nothing, returns OK and
                    // reports no flags, because the flag is only added when the instance is
                    // created here.
                    if (_CIVAPISCardInstance == null)
                    {
                        // Create an instance of S10CIVSmartCardProcessor
                        S10CIVSmartCardProcessor s10CIVSmartCardProcessor = new S10CIVSmartCardProcessor();
                        // A constructor call never yields null in C#, so this branch cannot run.
                        if (s10CIVSmartCardProcessor == null)
                        {
                            throw new CommonException("Failed to create instance of S10CIVSmartCardProcessor",
                                                        CommonReturnCode.ERR_OUT_OF_RESOURCES);
                        }

                        // Setup for processor instance
                        ret = s10CIVSmartCardProcessor.InitializeProcessor(initializeArguments);

                        if (ret != CommonReturnCode.OK)
                        {
                            throw new CommonException("Failed to initialize the CIV API Processor 'S10CIVSmartCardProcessor'", ret);
                        }

                        // Published only after a successful initialize, so a failed setup leaves
                        // no half-built instance for GetProcessorInstance to return.
                        _CIVAPISCardInstance = s10CIVSmartCardProcessor;

                        scardProcessorPluginFlags |= SCardProcessorPluginFlags.SCARD_PROCESSOR_PLUGIN_M_OF_N_THREAD_SAFE_INSTANCES;
                    }
                }
            }
            catch (Exception Ex)
            {
                String exceptionMessage = null;

                // Exact type match: a subclass of CommonException falls to the generic branch and
                // reports EXCEPTION rather than its own code.
                if (Ex.GetType() == typeof(CommonException))
                {
                    ret = (Ex as CommonException).returnCode;
                    exceptionMessage = "Common Exception Occurred - " + Ex.Message;
                }
                else
                {
                    exceptionMessage = "Exception Occurred - " + Ex.Message + ".";
                    ret = CommonReturnCode.EXCEPTION;
                }

                LogManager.GetCurrentClassLogger()?.Error(exceptionMessage);
            }
            finally
            {
                // Runs on every path so the out parameter is always assigned; after an exception
                // it stays 0.
                outFlags = scardProcessorPluginFlags;
            }

            return ret;
        }

        /// <summary>
        /// Gets the smart card processor instance of a previously loaded processor
        /// </summary>
        /// <param name="instanceArguments">Not used.</param>
        /// <param name="initObj">Not used.</param>
        /// <returns>Instance object once the processor was set up. Null object otherwise</returns>
        public static Object GetProcessorInstance(Dictionary<string, string> instanceArguments, Object initObj)
        {
            // Takes the same lock as setup and teardown, so a caller sees either null or a fully
            // initialized instance.
            lock (_singletonGuard)
            {
                return _CIVAPISCardInstance;
            }
        }

        /// <summary>
        /// Releasing a smart processor instance is not supported
        /// </summary>
        /// <param name="instance"> The instance to release</param>
        /// <returns>Common return code</returns>
        public static CommonReturnCode ReleaseProcessorInstance(ref Object instance)
        {
            // Instances are never freed one by one; the shared processor is only dropped by
            // TearDownProcessor.
            return CommonReturnCode.ERR_UNSUPPORTED;
        }

        /// <summary>
        /// Performs the common uninitialization of the DLL
        /// </summary>
        /// <returns>CommonReturnCode</returns>
        public static CommonReturnCode TearDownProcessor()
        {
            CommonReturnCode ret = CommonReturnCode.OK;

            try
            {
                lock (_singletonGuard)
                {
                    // Teardown with no instance, or a repeated teardown, returns OK.
                    if (_CIVAPISCardInstance != null)
                    {
                        // Uninitialize the processor (do not release the instance that is left to the user)
                        ret = _CIVAPISCardInstance.UninitializeProcessor();

                        if (ret != CommonReturnCode.OK)
                        {
                            throw new CommonException("Failed to uninitialize the CIV API Processor 'S10CIVSmartCardProcessor'", ret);
                        }

                        // Release the processor instance
                        _CIVAPISCardInstance = null;
                    }
                }
            }
            catch (Exception Ex)
            {
                string exceptionMessage = String.Empty;

                // Exact type match; a PIVAPIException has its library code mapped to a
                // CommonReturnCode.
                if (Ex.GetType() == typeof(PIVAPIException))
                {
                    exceptionMessage = "PIV API Exception Occurred - " + Ex.Message;
                    ret = PIVCIVUtils.PIVAPIReturnCodeToCommonReturnCode((Ex as PIVAPIException).ReturnCode);
                }
                else
                {
                    // Keeps a non-OK code from UninitializeProcessor, since the CommonException
                    // thrown for it lands here; only other failures after an OK result become
                    // EXCEPTION.
                    if (ret == CommonReturnCode.OK)
                    {
                        ret = CommonReturnCode.EXCEPTION;
                    }

                    exceptionMessage = "Exception occurred: " + Ex.Message + ".";
                }

                LogManager.GetCurrentClassLogger()?.Error(exceptionMessage);
            }

            return ret;
        }

        #endregion
    }
}
