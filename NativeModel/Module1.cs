/*
 * Provides static helpers for Module1 that mirror small C and C++ standard-library routines over
 * raw pointers. They include float and double math wrappers that forward to Math or to float-named
 * routines, min, max and swap helpers that work on pointed-to values, and several families of
 * single-pointer owning holders. Each holder is one 8-byte slot read and written through long
 * casts. Matching functions set the slot to zero or to a pointer, move from another holder, test
 * it for null, read it, and destroy its object. Many members return their argument unchanged or do
 * nothing, so callers can chain on the returned pointer.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Placement form: allocates nothing and returns _Where as given, so the caller owns the
	/// storage and _Size is ignored.
	/// </summary>
	internal static unsafe void* @new(ulong _Size, void* _Where)
	{
		return _Where;
	}

	internal static float fabsf(float _X)
	{
		// Widens to double for Math.Abs and narrows back; the absolute value of a float is exact
		// as a float, so the round trip loses nothing.
		return (float)Math.Abs((double)_X);
	}

	internal static double fabsl(double _X)
	{
		return Math.Abs(_X);
	}

	internal static double sqrtl(double _X)
	{
		return Math.Sqrt(_X);
	}

	internal static double abs(double _Xx)
	{
		return Math.Abs(_Xx);
	}

	internal static float abs(float _Xx)
	{
		return (float)Math.Abs((double)_Xx);
	}

	internal static double qcn(double _Xx)
	{
		return Math.Abs(_Xx);
	}

	/// <summary>
	/// The MarshalAs U1 attribute makes the bool cross the native boundary as one byte. The same
	/// holds for the other bool helpers below.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool kds()
	{
		return false;
	}

	internal static float acos(float _Xx)
	{
		// The float overloads from here to tan and tanh only forward to the f-suffixed routines,
		// so the argument stays single precision throughout.
		return acosf(_Xx);
	}

	internal static float cos(float _Xx)
	{
		return cosf(_Xx);
	}

	internal static float exp(float _Xx)
	{
		return expf(_Xx);
	}

	internal static float exp2(float _Xx)
	{
		return exp2f(_Xx);
	}

	internal static float pow(float _Xx, float _Yx)
	{
		return powf(_Xx, _Yx);
	}

	internal static float sin(float _Xx)
	{
		return sinf(_Xx);
	}

	internal static float sqrt(float _Xx)
	{
		return sqrtf(_Xx);
	}

	internal static float tan(float _Xx)
	{
		return tanf(_Xx);
	}

	internal static float tanh(float _Xx)
	{
		return tanhf(_Xx);
	}

	/// <summary>
	/// The double exp2 goes to exp2l, but the double sqrt below goes straight to Math.Sqrt.
	/// </summary>
	internal static double exp2(double _Xx)
	{
		return exp2l(_Xx);
	}

	internal static double sqrt(double _Xx)
	{
		return Math.Sqrt(_Xx);
	}

	internal static unsafe void ked(std.exception_ptr* t)
	{
		__ExceptionPtrDestroy(t);
	}

	internal static double kej()
	{
		// Equals 2^-52, the gap between 1.0 and the next larger double.
		return 2.220446049250313E-16;
	}

	internal static unsafe void* kel(ulong _Bytes)
	{
		// Calls the one-argument @new overload, not the placement form above, which would return
		// its second argument and allocate nothing.
		return @new(_Bytes);
	}

	internal static unsafe void ken(std._Container_base0* t)
	{
	}

	internal static unsafe void keo(std._Container_base0* t, std._Container_base0* A_0)
	{
	}

	internal static unsafe void kep(std._Container_base0* t, std._Fake_allocator* A_0)
	{
	}

	internal static unsafe void keq(std._Iterator_base0* t, void* A_0)
	{
	}

	internal static unsafe std._Container_base0* ker(std._Iterator_base0* t)
	{
		return null;
	}

	internal static unsafe std._Iterator_base12* keu(std._Iterator_base12* t, std._Iterator_base12* _Right)
	{
		*(long*)t = *(long*)_Right;
		return t;
	}

	internal static unsafe void kev(std._Container_base12* t)
	{
	}

	internal static unsafe std._Fake_proxy_ptr_impl* kew(std._Fake_proxy_ptr_impl* t, std._Fake_allocator* A_0, std._Container_base0* A_1)
	{
		return t;
	}

	internal static unsafe void kex(std._Fake_proxy_ptr_impl* t)
	{
	}

	internal static unsafe long time(long* _Time)
	{
		return _time64(_Time);
	}

	internal static unsafe int ctime_s(sbyte* _Buffer, ulong _SizeInBytes, long* _Time)
	{
		return _ctime64_s(_Buffer, _SizeInBytes, _Time);
	}

	internal static unsafe std.ios_base* kgg(std.ios_base* _Iosbase)
	{
		// The first value's bits lie inside the mask in the second argument. The three functions
		// with mask 3584 pass 512, 1024 and 2048, which are exactly the bits of that mask. The two
		// with mask 448 pass 64 and 128, and the two with mask 12288 pass 4096 and 8192. Each call
		// therefore selects one setting within one group, and the stream is returned for chaining.
		nya(_Iosbase, 512u, 3584u);
		return _Iosbase;
	}

	internal static unsafe std.ios_base* kgh(std.ios_base* _Iosbase)
	{
		nya(_Iosbase, 8192u, 12288u);
		return _Iosbase;
	}

	internal static unsafe std.ios_base* kgi(std.ios_base* _Iosbase)
	{
		nya(_Iosbase, 2048u, 3584u);
		return _Iosbase;
	}

	internal static unsafe std.ios_base* kgj(std.ios_base* _Iosbase)
	{
		nya(_Iosbase, 64u, 448u);
		return _Iosbase;
	}

	internal static unsafe std.ios_base* kgk(std.ios_base* _Iosbase)
	{
		nya(_Iosbase, 1024u, 3584u);
		return _Iosbase;
	}

	internal static unsafe std.ios_base* kgl(std.ios_base* _Iosbase)
	{
		nya(_Iosbase, 128u, 448u);
		return _Iosbase;
	}

	internal static unsafe std.ios_base* kgm(std.ios_base* _Iosbase)
	{
		nya(_Iosbase, 4096u, 12288u);
		return _Iosbase;
	}

	internal static unsafe int* kmk(int* _Arg)
	{
		return _Arg;
	}

	internal static void knx()
	{
		// Stores 10^-2 as a float, so gdf holds the float nearest to 0.01 and not 0.01 exactly.
		// kny and knz do the same for 0.1 into gdd and 0.001 into gdb.
		gdf = (float)Math.Pow(10.0, -2.0);
	}

	internal static void kny()
	{
		gdd = (float)Math.Pow(10.0, -1.0);
	}

	internal static void knz()
	{
		gdb = (float)Math.Pow(10.0, -3.0);
	}

	internal static unsafe void* kth(initializecommandsclass* t, uint A_0)
	{
		// Runs nzt on the object first. Memory is released only when bit 0 of A_0 is set, and 456
		// bytes are passed to delete. With A_0 = 0 the object is torn down but its storage stays
		// with the caller. t is returned either way.
		nzt(t);
		if ((ushort)(A_0 & 1) != 0)
		{
			delete(t, 456uL);
		}
		return t;
	}

	internal static unsafe void kti(sbyte** _First, sbyte** _Last)
	{
	}

	internal static unsafe void ktj(sbyte** _First, sbyte** _Last)
	{
	}

	/// <summary>
	/// Swaps through a temporary; if both pointers are the same, the value is unchanged. ktl and
	/// kuc do the same for long and double.
	/// </summary>
	internal static unsafe void ktk(int* _Left, int* _Right)
	{
		int num = *_Left;
		*_Left = *_Right;
		*_Right = num;
	}

	internal static unsafe void ktl(long* _Left, long* _Right)
	{
		long num = *_Left;
		*_Left = *_Right;
		*_Right = num;
	}

	internal static unsafe int* kto(int* _Left, int* _Right)
	{
		// Minimum that prefers _Left on ties: _Right is chosen only when it is strictly smaller,
		// so with 3 and 3 the result is _Left. kug, kvk and kzy follow the same rule for double,
		// ulong and float.
		int* result = ((*_Right < *_Left) ? _Right : _Left);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ktr(std.gm* _Left, std.gm* _Right)
	{
		// Less-than test built on lsd's sign: a negative result from lsd(_Left, _Right) gives
		// true. kvt passes the arguments swapped, which gives greater-than.
		return (byte)((lsd(_Left, _Right) < 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.jr* ktt(std.jr* t, void* A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.js* ktu(std.js* t, void* A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.jt* ktv(std.jt* t, void* A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.ju* ktw(std.ju* t, void* A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.jv* ktx(std.jv* t, void* A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static double kty(double _Left, int _Right)
	{
		return Math.Pow(_Left, _Right);
	}

	internal static unsafe int* ktz(int* _Left, int* _Right)
	{
		// Maximum that prefers _Left on ties: _Right is chosen only when _Left is strictly
		// smaller. kub does the same for double.
		int* result = ((*_Left < *_Right) ? _Right : _Left);
		return result;
	}

	internal static double kua(int _Left)
	{
		// An int converted to double is already whole, so the ceiling returns the same value, e.g.
		// 7 gives 7.0.
		return Math.Ceiling((double)_Left);
	}

	internal static unsafe double* kub(double* _Left, double* _Right)
	{
		double* result = ((*_Left < *_Right) ? _Right : _Left);
		return result;
	}

	internal static unsafe void kuc(double* _Left, double* _Right)
	{
		double num = *_Left;
		*_Left = *_Right;
		*_Right = num;
	}

	internal static unsafe float* kud(float* _Left, float* _Right)
	{
		// Returns _Right only when _Left < _Right; on ties, or when the comparison is false
		// because of NaN, _Left is returned.
		float* result = ((!(*_Left < *_Right)) ? _Left : _Right);
		return result;
	}

	internal static unsafe double* kuf(double* _Arg)
	{
		return _Arg;
	}

	internal static unsafe double* kug(double* _Left, double* _Right)
	{
		double* result = ((*_Right < *_Left) ? _Right : _Left);
		return result;
	}

	internal static unsafe int* kui(std.ic* _It)
	{
		return oga(_It);
	}

	internal static unsafe int* kuk(std.kb* _It)
	{
		return oci(_It);
	}

	internal static unsafe keywordtype* kum(std.kd* _It)
	{
		return ofy(_It);
	}

	internal static unsafe int* kuo(std.ke* _It)
	{
		return ocj(_It);
	}

	internal static unsafe genwordtype* kuq(std.kg* _It)
	{
		return ock(_It);
	}

	internal static unsafe keystring* kus(std.ki* _It)
	{
		return ocl(_It);
	}

	internal static unsafe std.kr* kvb(std.kr* t, std.kp* _It)
	{
		// oge takes the iterator first and the result second, the reverse of this function's
		// order. kvc passes its arguments to ogc the same way.
		oge(_It, t);
		return t;
	}

	internal static unsafe std.ks* kvc(std.ks* t, std.kq* _It)
	{
		ogc(_It, t);
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kvd(std.gm* _Left, std.gm* _Right)
	{
		return lse(_Left, _Right);
	}

	internal static unsafe ulong* kvk(ulong* _Left, ulong* _Right)
	{
		ulong* result = ((*_Right < *_Left) ? _Right : _Left);
		return result;
	}

	internal static unsafe int* kvs(std.ic* _It)
	{
		return oga(_It);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kvt(std.gm* _Left, std.gm* _Right)
	{
		return (byte)((lsd(_Right, _Left) < 0) ? 1u : 0u) != 0;
	}

	internal static double kxv(float _Left, int _Right)
	{
		// The float base widens to double before Math.Pow, so kxv(2.5f, 2) gives 6.25 in double
		// precision.
		return Math.Pow(_Left, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kvd(std.gm* _Left, sbyte* _Right)
	{
		return lse(_Left, _Right);
	}

	internal static unsafe std.le* kxw(std.le* t)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.le* kxw(std.le* t, tessellation* _Ptr)
	{
		*(long*)t = (long)_Ptr;
		return t;
	}

	internal static unsafe std.le* kxx(std.le* t, std.le* _Right)
	{
		// Move-assign: takes the pointer out of _Right and clears _Right before freeing the old
		// object. That order makes self-move harmless. With t == _Right holding p, num = p, the
		// slot becomes 0, obj reads 0, p is written back and nothing is freed.
		tessellation* num = *(tessellation**)_Right;
		*(long*)_Right = 0L;
		tessellation* obj = *(tessellation**)t;
		*(tessellation**)t = num;
		if (obj != null)
		{
			// The old object goes through nyh before its 176 bytes are released. lbh frees in the
			// same order.
			nyh(obj);
			delete(obj, 176uL);
		}
		return t;
	}

	internal static unsafe std.ie* kye(std.ie* _Is, ulong* _Val)
	{
		// Casts the stream to std.ld for ogp, then returns the original pointer so reads can be
		// chained.
		ogp((std.ld*)_Is, _Val);
		return _Is;
	}

	internal static unsafe std.lf* kyf(std.lf* t)
	{
		*(long*)t = 0L;
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kyg(std.jr* _Left, void* __unnamed001)
	{
		// True when the slot holds zero, meaning the holder owns nothing. kyi, kym, kyo and kzz
		// test their own holder types the same way.
		return (byte)((*(long*)_Left == 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.jr* ktt(std.jr* t, std.lg* _Ptr)
	{
		*(long*)t = (long)_Ptr;
		return t;
	}

	internal static unsafe std.jr* kyh(std.jr* t, std.jr* _Right)
	{
		// Same move rule as kxx, but with no cleanup call before delete; the old std.lg is
		// released with 8000 bytes. kyj, kyl, kyn and kyp repeat this with their own sizes.
		std.lg* num = *(std.lg**)_Right;
		*(long*)_Right = 0L;
		std.lg* obj = *(std.lg**)t;
		*(std.lg**)t = num;
		if (obj != null)
		{
			delete(obj, 8000uL);
		}
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kyi(std.js* _Left, void* __unnamed001)
	{
		return (byte)((*(long*)_Left == 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.js* ktu(std.js* t, std.lh* _Ptr)
	{
		*(long*)t = (long)_Ptr;
		return t;
	}

	internal static unsafe std.js* kyj(std.js* t, std.js* _Right)
	{
		std.lh* num = *(std.lh**)_Right;
		*(long*)_Right = 0L;
		std.lh* obj = *(std.lh**)t;
		*(std.lh**)t = num;
		if (obj != null)
		{
			delete(obj, 128000uL);
		}
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kyk(std.jt* _Left, void* __unnamed001)
	{
		return (byte)((*(long*)_Left == 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.jt* ktv(std.jt* t, std.li* _Ptr)
	{
		*(long*)t = (long)_Ptr;
		return t;
	}

	internal static unsafe std.jt* kyl(std.jt* t, std.jt* _Right)
	{
		std.li* num = *(std.li**)_Right;
		*(long*)_Right = 0L;
		std.li* obj = *(std.li**)t;
		*(std.li**)t = num;
		if (obj != null)
		{
			delete(obj, 264uL);
		}
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kym(std.ju* _Left, void* __unnamed001)
	{
		return (byte)((*(long*)_Left == 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.ju* ktw(std.ju* t, std.lj* _Ptr)
	{
		*(long*)t = (long)_Ptr;
		return t;
	}

	internal static unsafe std.ju* kyn(std.ju* t, std.ju* _Right)
	{
		std.lj* num = *(std.lj**)_Right;
		*(long*)_Right = 0L;
		std.lj* obj = *(std.lj**)t;
		*(std.lj**)t = num;
		if (obj != null)
		{
			delete(obj, 8712uL);
		}
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kyo(std.jv* _Left, void* __unnamed001)
	{
		return (byte)((*(long*)_Left == 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.jv* ktx(std.jv* t, std.lk* _Ptr)
	{
		*(long*)t = (long)_Ptr;
		return t;
	}

	internal static unsafe std.jv* kyp(std.jv* t, std.jv* _Right)
	{
		std.lk* num = *(std.lk**)_Right;
		*(long*)_Right = 0L;
		std.lk* obj = *(std.lk**)t;
		*(std.lk**)t = num;
		if (obj != null)
		{
			delete(obj, 33792uL);
		}
		return t;
	}

	internal static unsafe float* kyr(std.ll* _It)
	{
		return ocm(_It);
	}

	internal static unsafe double* kyt(std.ln* _It)
	{
		return ocn(_It);
	}

	internal static unsafe int* kyv(std.lp* _It)
	{
		return oco(_It);
	}

	internal static unsafe float* kyx(std.lr* _It)
	{
		return ocp(_It);
	}

	internal static unsafe float* kyz(std.lt* _It)
	{
		return ocq(_It);
	}

	internal static unsafe int* kzb(std.lv* _It)
	{
		return ocr(_It);
	}

	internal static unsafe float* kzd(std.ma* _It)
	{
		return ocs(_It);
	}

	internal static unsafe int* kzf(std.md* _It)
	{
		return oct(_It);
	}

	internal static unsafe float* kzh(std.mf* _It)
	{
		return ocu(_It);
	}

	internal static unsafe float* kzj(std.mh* _It)
	{
		return ocv(_It);
	}

	internal static unsafe float* kzl(std.mj* _It)
	{
		return ocw(_It);
	}

	internal static unsafe int* kzn(std.mo* _It)
	{
		return ocx(_It);
	}

	internal static unsafe float* kzp(std.mr* _It)
	{
		return ocy(_It);
	}

	internal static unsafe int* kzr(std.mt* _It)
	{
		return ocz(_It);
	}

	internal static unsafe float* kzt(std.mv* _It)
	{
		return oda(_It);
	}

	internal static unsafe int* kzv(std.mx* _It)
	{
		return odb(_It);
	}

	internal static unsafe float* kzx(std.na* _It)
	{
		return odc(_It);
	}

	internal static unsafe float* kzy(float* _Left, float* _Right)
	{
		float* result = ((*_Right < *_Left) ? _Right : _Left);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool kzz(std.lf* _Left, void* __unnamed001)
	{
		return (byte)((*(long*)_Left == 0) ? 1u : 0u) != 0;
	}

	internal static unsafe double* lab(std.nf* _It)
	{
		return odd(_It);
	}

	internal static unsafe double* lad(std.nh* _It)
	{
		return ode(_It);
	}

	internal static unsafe double* laf(std.nk* _It)
	{
		return odf(_It);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool lag(std.lf* _Left, void* __unnamed001)
	{
		// The double byte test negates the null check: the result is true only when the holder
		// owns an object.
		return (byte)(((byte)((*(long*)_Left == 0) ? 1u : 0u) == 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.lf* kyf(std.lf* t, fentonwave* _Ptr)
	{
		*(long*)t = (long)_Ptr;
		return t;
	}

	internal static unsafe std.lf* lah(std.lf* t, std.lf* _Right)
	{
		// Move-assign for the fentonwave holder. As in kxx, _Right is cleared before the old
		// object is touched, and lur runs before 760 bytes are released.
		fentonwave* num = *(fentonwave**)_Right;
		*(long*)_Right = 0L;
		fentonwave* obj = *(fentonwave**)t;
		*(fentonwave**)t = num;
		if (obj != null)
		{
			lur(obj);
			delete(obj, 760uL);
		}
		return t;
	}

	internal static double lai(int _Left, int _Right)
	{
		// Both ints go to Math.Pow as doubles, so negative exponents work: lai(2, -1) gives 0.5.
		return Math.Pow(_Left, _Right);
	}

	internal static double laj(float _Left, double _Right)
	{
		// Returns the magnitude of _Left with the sign of _Right, widened to double: laj(3f, -0.0)
		// gives -3.0.
		return copysign(_Left, _Right);
	}

	internal static double lak(int _Left)
	{
		// Widens to double before taking the absolute value, so int.MinValue gives 2147483648.0
		// instead of overflowing as it would in int.
		return Math.Abs((double)_Left);
	}

	internal static unsafe ulong* lan(ulong* _Left, ulong* _Right)
	{
		// Maximum that prefers _Left on ties, because the test is >= and not >.
		ulong* result = ((*_Left >= *_Right) ? _Left : _Right);
		return result;
	}

	internal static unsafe std.ok* lap(std.ok* t)
	{
		return t;
	}

	internal static unsafe a.nn* laq(std.iz* t)
	{
		return (a.nn*)t;
	}

	internal static unsafe a.jw* las(std.hh* t)
	{
		return (a.jw*)t;
	}

	/// <summary>
	/// Reads the owned pointer without giving up ownership; the holder still frees it later.
	/// </summary>
	internal static unsafe fentonwave* lau(std.lf* t)
	{
		return *(fentonwave**)t;
	}

	internal static unsafe void lav(std.lf* t)
	{
		// Destroys the held object if there is one, but leaves the slot's value as it is. The
		// holder must not be used or destroyed again after this. lax, laz, lbb, lbd, lbf and lbh
		// follow the same rule.
		fentonwave* num = (fentonwave*)(*(long*)t);
		if (num != null)
		{
			lur(num);
			delete(num, 760uL);
		}
	}

	internal static unsafe std.lk* law(std.jv* t)
	{
		return *(std.lk**)t;
	}

	internal static unsafe void lax(std.jv* t)
	{
		std.lk* num = (std.lk*)(*(long*)t);
		if (num != null)
		{
			delete(num, 33792uL);
		}
	}

	internal static unsafe std.lj* lay(std.ju* t)
	{
		return *(std.lj**)t;
	}

	internal static unsafe void laz(std.ju* t)
	{
		std.lj* num = (std.lj*)(*(long*)t);
		if (num != null)
		{
			delete(num, 8712uL);
		}
	}

	internal static unsafe std.li* lba(std.jt* t)
	{
		return *(std.li**)t;
	}

	internal static unsafe void lbb(std.jt* t)
	{
		std.li* num = (std.li*)(*(long*)t);
		if (num != null)
		{
			delete(num, 264uL);
		}
	}

	internal static unsafe std.lh* lbc(std.js* t)
	{
		return *(std.lh**)t;
	}

	internal static unsafe void lbd(std.js* t)
	{
		std.lh* num = (std.lh*)(*(long*)t);
		if (num != null)
		{
			delete(num, 128000uL);
		}
	}

	internal static unsafe std.lg* lbe(std.jr* t)
	{
		return *(std.lg**)t;
	}

	internal static unsafe void lbf(std.jr* t)
	{
		std.lg* num = (std.lg*)(*(long*)t);
		if (num != null)
		{
			delete(num, 8000uL);
		}
	}

	internal static unsafe tessellation* lbg(std.le* t)
	{
		return *(tessellation**)t;
	}

	internal static unsafe void lbh(std.le* t)
	{
		tessellation* num = (tessellation*)(*(long*)t);
		if (num != null)
		{
			nyh(num);
			delete(num, 176uL);
		}
	}

	internal static unsafe std.ra* lbk(std.ra* t)
	{
		return t;
	}

	internal static unsafe std.rb* lbl(std.rb* t)
	{
		return t;
	}

	internal static unsafe std.ro* lbn(std.ro* t)
	{
		return t;
	}

	internal static unsafe std.rq* lbo(std.rq* t)
	{
		return t;
	}

	internal static unsafe std.rs* lbq(std.rs* t)
	{
		return t;
	}

	internal static unsafe std.gm* lcl(std.gm* t, std.gm* _Right)
	{
		lcn(t, _Right);
		return t;
	}

	internal static unsafe std.gm* qda(std.gm* t, std.gm* _Right)
	{
		// Skips the work on self-assignment, since lsb on t would first clear what lsl then copies
		// from. qdb is the same.
		if (t != _Right)
		{
			lsb(t);
			lsl(t, _Right);
		}
		return t;
	}

	internal static unsafe std.gm* qdb(std.gm* t, std.gm* _Right)
	{
		if (t != _Right)
		{
			lsb(t);
			lsl(t, _Right);
		}
		return t;
	}

	internal static int lcq()
	{
		return -1;
	}

	internal static unsafe sbyte** lcr(sbyte** _Left, sbyte** _Right)
	{
		// Picks between the two pointers by comparing the addresses they hold as unsigned values;
		// ties go to _Left.
		sbyte** result = (((ulong)*_Left >= (ulong)*_Right) ? _Left : _Right);
		return result;
	}

	internal static unsafe std.rm* lcs(std.rm* t)
	{
		return t;
	}

	internal static unsafe std.kp* lct(std.kp* t, std.tf* A_0, std.tg* A_1)
	{
		// Reinterprets t as std.aaf so ogd can initialize it from the pair of arguments, then
		// returns t. The ld and le helpers below repeat this cast-and-forward pattern with their
		// own target types.
		ogd((std.aaf*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.kq* lcv(std.kq* t, std.th* A_0, std.ti* A_1)
	{
		ogb((std.aae*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.ow* lcw(std.ow* t, std.tj* A_0, std.tk* A_1)
	{
		ofq((std.zs*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.pb* lcx(std.pb* t, std.tl* A_0, std.tn* A_1)
	{
		oft((std.zy*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.oy* lcy(std.oy* t, std.to* A_0, std.tp* A_1)
	{
		ofr((std.zv*)t, A_0, A_1);
		return t;
	}

	internal static unsafe void* lcz(it* t, uint A_0)
	{
		// Same destroy-then-maybe-free scheme as kth: obw always runs, and the 96 bytes are
		// released only when bit 0 of A_0 is set.
		obw(t);
		if ((ushort)(A_0 & 1) != 0)
		{
			delete(t, 96uL);
		}
		return t;
	}

	internal static unsafe std.hl* ldk(std.hl* t, std.tq* A_0, std.tr* A_1)
	{
		ofu((std.pd*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.ph* ldl(std.ph* t, std.ts* A_0, std.tt* A_1)
	{
		ofw((std.aaa*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.qu* ldm(std.qu* t, std.tu* A_0, std.tv* A_1)
	{
		ogf((std.aag*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.qy* ldn(std.qy* t, std.tw* A_0, std.tx* A_1)
	{
		ogg((std.aah*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.qx* ldo(std.qx* t, std.tw* A_0, std.tx* A_1)
	{
		// ldo shares ogg and the cast to std.aah with ldn, so both types are set up by the same
		// routine.
		ogg((std.aah*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.rg* ldp(std.rg* t, mystingerentrytype* A_0, std._Container_base0* A_1)
	{
		ofs((std.rh*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.rj* ldq(std.rj* t, myrollerentrytype* A_0, std._Container_base0* A_1)
	{
		ofv((std.rk*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.ic* ldr(std.ic* t, int* A_0, std._Container_base0* A_1)
	{
		ofz((std.ew*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.kd* lds(std.kd* t, keywordtype* A_0, std._Container_base0* A_1)
	{
		ofx((std.aab*)t, A_0, A_1);
		return t;
	}

	internal static unsafe void ldt(std.ua* t)
	{
	}

	internal static unsafe void ldu(std.ub* t)
	{
	}

	internal static unsafe std.qs* leb(std.qs* t, std.tf* A_0, std.tg* A_1)
	{
		ogd((std.aaf*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.qr* lec(std.qr* t, std.th* A_0, std.ti* A_1)
	{
		ogb((std.aae*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.ox* led(std.ox* t, std.tj* A_0, std.tk* A_1)
	{
		ofq((std.zs*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.pc* lee(std.pc* t, std.tl* A_0, std.tn* A_1)
	{
		oft((std.zy*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.oz* lef(std.oz* t, std.to* A_0, std.tp* A_1)
	{
		ofr((std.zv*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.hm* leg(std.hm* t, std.tq* A_0, std.tr* A_1)
	{
		ofu((std.pd*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.pi* leh(std.pi* t, std.ts* A_0, std.tt* A_1)
	{
		ofw((std.aaa*)t, A_0, A_1);
		return t;
	}

	internal static unsafe std.qv* lei(std.qv* t, std.tu* A_0, std.tv* A_1)
	{
		ogf((std.aag*)t, A_0, A_1);
		return t;
	}

	internal static unsafe void lej(std.ue* t)
	{
	}

	internal static unsafe void lek(std.uf* t)
	{
	}

	internal static unsafe std.iu* ktn(std.iu* _Ostr, byte _Ch)
	{
		// The byte is reinterpreted as sbyte for the sbyte overload, so values above 127 wrap: 200
		// becomes -56 in an unchecked context.
		return ktn(_Ostr, (sbyte)_Ch);
	}

	internal static unsafe std.gm* lel(std.gm* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ka* lem(std.ka* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ug* leo(std.ug* t, std._Facet_base* _Ptr)
	{
		*(long*)t = (long)_Ptr;
		return t;
	}

	internal static unsafe int* lep(int* _Arg)
	{
		return _Arg;
	}

	internal static unsafe long* leq(long* _Arg)
	{
		return _Arg;
	}

	internal static unsafe sbyte* leu(sbyte** _It)
	{
		return *_It;
	}

	internal static ulong lew(ulong _Len)
	{
		return _Len;
	}

	internal static unsafe std.uj* ley(std.uj* t, std._Zero_then_variadic_args_t A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.uk* lez(std.uk* t, std._Zero_then_variadic_args_t A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.ul* lfa(std.ul* t, std._Zero_then_variadic_args_t A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.um* lfb(std.um* t, std._Zero_then_variadic_args_t A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe std.un* lfc(std.un* t, std._Zero_then_variadic_args_t A_0)
	{
		*(long*)t = 0L;
		return t;
	}

	internal static unsafe double* lfd(double* _Arg)
	{
		return _Arg;
	}

	internal static unsafe a.jw* lfe(a.jw* _Arg)
	{
		return _Arg;
	}

	internal static unsafe readpipelaymodelclass** lff(readpipelaymodelclass** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.jx* lfg(std.jx* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hg* lfh(std.hg* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void lfi(std.ic* _First, std.ic* _Last)
	{
	}

	internal static unsafe int* lfl(int** _Val)
	{
		// Dereferences one level, turning a pointer-to-pointer into the stored int pointer.
		return *_Val;
	}

	internal static unsafe void lfm(std.kb* _First, std.kb* _Last)
	{
	}

	internal static unsafe void lfn(std.kd* _First, std.kd* _Last)
	{
	}

	internal static unsafe void lfo(std.ke* _First, std.ke* _Last)
	{
	}

	internal static unsafe void lfp(std.kg* _First, std.kg* _Last)
	{
	}

	internal static unsafe void lfq(std.ki* _First, std.ki* _Last)
	{
	}

	internal static unsafe int* lfr(int* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hb* lfs(std.hb* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hp* lft(std.hp* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.kk* lfu(std.kk* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ho* lfw(std.ho* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hn* lfx(std.hn* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hb* lfz(std.hb* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void lga(std.kp* _First, std.kp* _Last)
	{
	}

	internal static unsafe void lgb(std.kq* _First, std.kq* _Last)
	{
	}

	internal static unsafe int* lgd(std.ew* _It)
	{
		return ohl(_It);
	}

	internal static unsafe std.hy* lgg(std.hy* _Arg)
	{
		return _Arg;
	}

	internal static unsafe mymeshentrytype* lgh(mymeshentrytype* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ku* lgi(std.ku* _Arg)
	{
		return _Arg;
	}

	internal static unsafe int* lgk(int* _Arg)
	{
		return _Arg;
	}

	internal static unsafe mysparbuoyentrytype* lgl(mysparbuoyentrytype* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hz* lgm(std.hz* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hb* lgo(std.hb* _Arg)
	{
		return _Arg;
	}

	internal static unsafe sbyte* lgq(std.ut* _It)
	{
		return ohe(_It);
	}

	internal static unsafe long lgr(sbyte** _First, sbyte** _Last)
	{
		// Subtracts the two stored pointers as raw longs, so the result is a byte distance and not
		// an element count: pointers 5 bytes apart give 5.
		return *(long*)_Last - *(long*)_First;
	}

	internal static unsafe std.fd* lgs(std.fd* _It, long _Off)
	{
		return _It;
	}

	internal static unsafe std.la* lgt(std.la* _Arg)
	{
		return _Arg;
	}

	internal static unsafe sbyte* lgw(std.ut* _It)
	{
		return ohe(_It);
	}

	internal static unsafe a.bn* lgx(a.bn* _Arg)
	{
		return _Arg;
	}

	internal static unsafe a.bw* lgy(a.bw* _Arg)
	{
		return _Arg;
	}

	internal static unsafe a.cq* lgz(a.cq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe int* lha(int* _First, int* _Last, int* _Val)
	{
		int num = *_Val;
		// Every int passes the range test, so the search always runs __std_find_trivial_4 over the
		// range from _First to _Last with the value reinterpreted as uint.
		return (int*)((((-2147483648 <= num && num <= 2147483647) ? 1u : 0u) != 0) ? __std_find_trivial_4((void*)_First, (void*)_Last, (uint)num) : _Last);
	}

	internal static unsafe void lhb(std.ic* _It, int** _UIt)
	{
		// Reads the raw int pointer out of _UIt and hands it to ohk, with _It viewed as std.ew.
		ohk((std.ew*)_It, *_UIt);
	}

	internal static unsafe std.gm* lhc(std.gm* _Arg)
	{
		return _Arg;
	}

	internal static unsafe processcommandclass** lhd(processcommandclass** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.gm* lhe(std.gm* _Arg)
	{
		return _Arg;
	}
}
