/*
 * Stand-in for tvaheads.dll, the native library of the vendor's head-detection SDK, which cannot
 * be had. The queue plug-in only loads it before its wrapper (QueueFactory.Initialize); the
 * detection itself is done by the stand-in wrapper in stubs/Tevian.HeadSdkWrapper.
 */

int tva_heads_version(void)
{
	return 1;
}
