/*
 * Declares enumerations with explicit integer values for splash button layout, user gender, log
 * verbosity, share and verification results, share media kinds and screen recording operations;
 * none holds behaviour, so only the names and numbers matter.
 */
namespace ByteDance.Union
{
    public enum ABUSplashButtonType
    {
        ABUSplashButtonTypeFullScreen = 1,
        ABUSplashButtonTypeDownloadBar = 2
    }
    public enum ABUUserInfoGender
    {
        ABUUserInfoGenderFemale = 0,
        ABUUserInfoGenderMale = 1
    }
    public enum BUAdSDKLogLevel
    {
        BUAdSDKLogLevelNone = 0,
        BUAdSDKLogLevelError = 1,
        BUAdSDKLogLevelDebug = 2
    }
    public enum LGADouyinOpenSDKErrorCode
    {
        /// <summary>
        /// Zero means success and every failure code is negative, so a sign check separates the
        /// outcomes.
        /// </summary>
        LGADouyinOpenSDKSuccess = 0,
        LGADouyinOpenSDKErrorCodeCommon = -1,
        LGADouyinOpenSDKErrorCodeUserCanceled = -2,
        LGADouyinOpenSDKErrorCodeSendFailed = -3,
        LGADouyinOpenSDKErrorCodeAuthDenied = -4,
        LGADouyinOpenSDKErrorCodeUnsupported = -5
    }
    public enum LGADouyinOpenSDKShareMediaType
    {
        LGADouyinOpenSDKShareMediaTypeImage = 0,
        LGADouyinOpenSDKShareMediaTypeVideo = 1
    }
    public enum LGRNVerifiedResult
    {
        LGRNVerifiedResultSuccForAdult = 1,
        LGRNVerifiedResultSuccForMinorAdult = 2,
        /// <summary>
        /// Both successful verifications are positive, while the already-verified case shares the
        /// negative range with the failures.
        /// </summary>
        LGRNVerifiedResultAlreadyVerified = -1,
        LGRNVerifiedResultFailCommon = -2,
        LGRNVerifiedResultFailNet = -3,
        LGRNVerifiedResultFailInvalidCardID = -4,
        LGRNVerifiedResultFailInvalidLoginToken = -5,
        LGRNVerifiedResultFailNotMatch = -6,
        LGRNVerifiedResultFailNotLogion = -7,
        LGRNVerifiedResultFailForGuest = -8,
        LGRNVerifiedResultFailUserCancle = -9
    }
    public enum LGScreenRecordOperate
    {
        /// <summary>
        /// The operations take the values 0 to 3 in declaration order.
        /// </summary>
        START = 0,
        PAUSE = 1,
        RESUME = 2,
        STOP = 3
    }
}
