// Stand-in for the C++ runtime and PLDYNA engine internals that Module1 was compiled against.
// The real ones are native code that can't be had here. Each type is declared only as far as
// Module1 uses it: a type used only through pointers is an empty struct, and a type has a field
// only where one of the functions below reads or writes it. Each function does what its name and
// its caller in Module1 say, in the fewest lines.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	// Narrowed 10^-3, 10^-1 and 10^-2, set by knz, kny and knx.
	internal static float gdb;
	internal static float gdd;
	internal static float gdf;

	// Allocating form of operator new: unmanaged storage of _Size bytes.
	internal static unsafe void* @new(ulong _Size)
	{
		return (void*)Marshal.AllocHGlobal((IntPtr)(long)_Size);
	}

	// Sized operator delete: frees storage from @new; the size is not needed to free it.
	internal static unsafe void delete(void* _Ptr, ulong _Size)
	{
		Marshal.FreeHGlobal((IntPtr)_Ptr);
	}

	// ios_base::setf(value, mask): the bits of mask take those of value; the old flags come back.
	internal static unsafe uint nya(std.ios_base* _Iosbase, uint _Newfmtflags, uint _Mask)
	{
		uint old = _Iosbase->_Fmtfl;
		_Iosbase->_Fmtfl = (old & ~_Mask) | (_Newfmtflags & _Mask);
		return old;
	}

	// Destructors of engine objects that own nothing in this stand-in.
	internal static unsafe void nyh(tessellation* t)
	{
	}

	internal static unsafe void nzt(initializecommandsclass* t)
	{
	}

	internal static unsafe void obw(it* t)
	{
	}

	internal static unsafe void lur(fentonwave* t)
	{
	}

	// std::exception_ptr holds nothing in this stand-in, so there is nothing to release.
	internal static unsafe void __ExceptionPtrDestroy(std.exception_ptr* _Ptr)
	{
	}

	// std::string (gm): a null-terminated buffer from @new and its length.
	// lcn: copy-construct t from _Right.
	internal static unsafe void lcn(std.gm* t, std.gm* _Right)
	{
		t->_Size = _Right->_Size;
		t->_Ptr = (sbyte*)@new(_Right->_Size + 1);
		Buffer.MemoryCopy(_Right->_Ptr, t->_Ptr, _Right->_Size + 1, _Right->_Size);
		t->_Ptr[_Right->_Size] = 0;
	}

	// lsb: release the buffer and leave t empty.
	internal static unsafe void lsb(std.gm* t)
	{
		if (t->_Ptr != null)
		{
			delete(t->_Ptr, t->_Size + 1);
		}
		t->_Ptr = null;
		t->_Size = 0uL;
	}

	// lsl: assign _Right to the emptied t.
	internal static unsafe void lsl(std.gm* t, std.gm* _Right)
	{
		lcn(t, _Right);
	}

	// lsd: compare; negative, zero or positive as _Left sorts before, with or after _Right.
	internal static unsafe int lsd(std.gm* _Left, std.gm* _Right)
	{
		ulong count = Math.Min(_Left->_Size, _Right->_Size);
		for (ulong i = 0uL; i < count; i++)
		{
			int diff = (byte)_Left->_Ptr[i] - (byte)_Right->_Ptr[i];
			if (diff != 0)
			{
				return diff;
			}
		}
		return _Left->_Size.CompareTo(_Right->_Size);
	}

	// lse: operator== on two strings, and on a string and a null-terminated C string.
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool lse(std.gm* _Left, std.gm* _Right)
	{
		return lsd(_Left, _Right) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool lse(std.gm* _Left, sbyte* _Right)
	{
		std.gm right = new std.gm { _Ptr = _Right };
		while (_Right[right._Size] != 0)
		{
			right._Size++;
		}
		return lsd(_Left, &right) == 0;
	}

	// ostream << char: the character is written at the stream's put position.
	internal static unsafe std.iu* ktn(std.iu* _Ostr, sbyte _Ch)
	{
		*_Ostr->_Next++ = _Ch;
		return _Ostr;
	}

	// istream >> unsigned long long: skips blanks and reads decimal digits from the get position.
	internal static unsafe std.ld* ogp(std.ld* _Is, ulong* _Val)
	{
		while (*_Is->_Next == ' ' || *_Is->_Next == '\t' || *_Is->_Next == '\n' || *_Is->_Next == '\r')
		{
			_Is->_Next++;
		}
		ulong val = 0uL;
		for (; *_Is->_Next >= '0' && *_Is->_Next <= '9'; _Is->_Next++)
		{
			val = val * 10uL + (ulong)(*_Is->_Next - '0');
		}
		*_Val = val;
		return _Is;
	}

	// Iterator constructors: the iterator holds the element pointer; the container is not tracked.
	internal static unsafe void ofq(std.zs* t, std.tj* _Parg, std.tk* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ofr(std.zv* t, std.to* _Parg, std.tp* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void oft(std.zy* t, std.tl* _Parg, std.tn* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ofu(std.pd* t, std.tq* _Parg, std.tr* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ofw(std.aaa* t, std.ts* _Parg, std.tt* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ogb(std.aae* t, std.th* _Parg, std.ti* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ogd(std.aaf* t, std.tf* _Parg, std.tg* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ogf(std.aag* t, std.tu* _Parg, std.tv* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ogg(std.aah* t, std.tw* _Parg, std.tx* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ofs(std.rh* t, mystingerentrytype* _Parg, std._Container_base0* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ofv(std.rk* t, myrollerentrytype* _Parg, std._Container_base0* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ofx(std.aab* t, keywordtype* _Parg, std._Container_base0* _Pvector) { t->_Ptr = _Parg; }
	internal static unsafe void ofz(std.ew* t, int* _Parg, std._Container_base0* _Pvector) { t->_Ptr = _Parg; }

	// Iterator to const_iterator: the same element pointer.
	internal static unsafe void oge(std.kp* _It, std.kr* t) { t->_Ptr = ((std.aaf*)_It)->_Ptr; }
	internal static unsafe void ogc(std.kq* _It, std.ks* t) { t->_Ptr = ((std.aae*)_It)->_Ptr; }

	// _Seek_to: the iterator moves to the given element.
	internal static unsafe void ohk(std.ew* _It, int* _UIt) { _It->_Ptr = _UIt; }

	// _Unwrapped: the element pointer an iterator holds.
	internal static unsafe int* oga(std.ic* _It) { return ((std.ew*)_It)->_Ptr; }
	internal static unsafe int* ohl(std.ew* _It) { return _It->_Ptr; }
	internal static unsafe keywordtype* ofy(std.kd* _It) { return ((std.aab*)_It)->_Ptr; }
	internal static unsafe int* oci(std.kb* _It) { return _It->_Ptr; }
	internal static unsafe int* ocj(std.ke* _It) { return _It->_Ptr; }
	internal static unsafe genwordtype* ock(std.kg* _It) { return _It->_Ptr; }
	internal static unsafe keystring* ocl(std.ki* _It) { return _It->_Ptr; }
	internal static unsafe float* ocm(std.ll* _It) { return _It->_Ptr; }
	internal static unsafe double* ocn(std.ln* _It) { return _It->_Ptr; }
	internal static unsafe int* oco(std.lp* _It) { return _It->_Ptr; }
	internal static unsafe float* ocp(std.lr* _It) { return _It->_Ptr; }
	internal static unsafe float* ocq(std.lt* _It) { return _It->_Ptr; }
	internal static unsafe int* ocr(std.lv* _It) { return _It->_Ptr; }
	internal static unsafe float* ocs(std.ma* _It) { return _It->_Ptr; }
	internal static unsafe int* oct(std.md* _It) { return _It->_Ptr; }
	internal static unsafe float* ocu(std.mf* _It) { return _It->_Ptr; }
	internal static unsafe float* ocv(std.mh* _It) { return _It->_Ptr; }
	internal static unsafe float* ocw(std.mj* _It) { return _It->_Ptr; }
	internal static unsafe int* ocx(std.mo* _It) { return _It->_Ptr; }
	internal static unsafe float* ocy(std.mr* _It) { return _It->_Ptr; }
	internal static unsafe int* ocz(std.mt* _It) { return _It->_Ptr; }
	internal static unsafe float* oda(std.mv* _It) { return _It->_Ptr; }
	internal static unsafe int* odb(std.mx* _It) { return _It->_Ptr; }
	internal static unsafe float* odc(std.na* _It) { return _It->_Ptr; }
	internal static unsafe double* odd(std.nf* _It) { return _It->_Ptr; }
	internal static unsafe double* ode(std.nh* _It) { return _It->_Ptr; }
	internal static unsafe double* odf(std.nk* _It) { return _It->_Ptr; }
	internal static unsafe sbyte* ohe(std.ut* _It) { return _It->_Ptr; }

	// C runtime mathematics.
	internal static float acosf(float _X) { return (float)Math.Acos(_X); }
	internal static float cosf(float _X) { return (float)Math.Cos(_X); }
	internal static float expf(float _X) { return (float)Math.Exp(_X); }
	internal static float exp2f(float _X) { return (float)Math.Pow(2.0, _X); }
	internal static double exp2l(double _X) { return Math.Pow(2.0, _X); }
	internal static float powf(float _X, float _Y) { return (float)Math.Pow(_X, _Y); }
	internal static float sinf(float _X) { return (float)Math.Sin(_X); }
	internal static float sqrtf(float _X) { return (float)Math.Sqrt(_X); }
	internal static float tanf(float _X) { return (float)Math.Tan(_X); }
	internal static float tanhf(float _X) { return (float)Math.Tanh(_X); }

	// The magnitude of _Number with the sign bit of _Sign.
	internal static double copysign(double _Number, double _Sign)
	{
		return BitConverter.DoubleToInt64Bits(_Sign) < 0 ? -Math.Abs(_Number) : Math.Abs(_Number);
	}

	// Seconds since 1970-01-01 UTC, also stored through _Time when it is not null.
	internal static unsafe long _time64(long* _Time)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (_Time != null)
		{
			*_Time = now;
		}
		return now;
	}

	// Writes the local time as "Www Mmm dd hh:mm:ss yyyy\n" with its terminator: 26 bytes. Returns
	// 0, or EINVAL (22) for a null argument or ERANGE (34) for a smaller buffer.
	internal static unsafe int _ctime64_s(sbyte* _Buffer, ulong _SizeInBytes, long* _Time)
	{
		if (_Buffer == null || _Time == null)
		{
			return 22;
		}
		if (_SizeInBytes < 26uL)
		{
			return 34;
		}
		DateTime local = DateTimeOffset.FromUnixTimeSeconds(*_Time).LocalDateTime;
		string text = local.ToString("ddd MMM dd HH:mm:ss yyyy", System.Globalization.CultureInfo.InvariantCulture) + "\n";
		for (int i = 0; i < text.Length; i++)
		{
			_Buffer[i] = (sbyte)text[i];
		}
		_Buffer[text.Length] = 0;
		return 0;
	}

	// The first 4-byte element in [_First, _Last) equal to _Val, else _Last.
	internal static unsafe void* __std_find_trivial_4(void* _First, void* _Last, uint _Val)
	{
		uint* p = (uint*)_First;
		while (p != (uint*)_Last && *p != _Val)
		{
			p++;
		}
		return p;
	}
}

namespace std
{
	internal struct _Container_base0 { }
	internal struct _Container_base12 { }
	internal struct _Facet_base { }
	internal struct _Fake_allocator { }
	internal struct _Fake_proxy_ptr_impl { }
	internal struct _Iterator_base0 { }
	internal struct _Iterator_base12 { }
	internal struct _Zero_then_variadic_args_t { }
	internal unsafe struct aaa { public ts* _Ptr; }
	internal unsafe struct aab { public global::keywordtype* _Ptr; }
	internal unsafe struct aae { public th* _Ptr; }
	internal unsafe struct aaf { public tf* _Ptr; }
	internal unsafe struct aag { public tu* _Ptr; }
	internal unsafe struct aah { public tw* _Ptr; }
	internal unsafe struct ew { public int* _Ptr; }
	internal struct exception_ptr { }
	internal struct fd { }
	internal unsafe struct gm { public sbyte* _Ptr; public ulong _Size; }
	internal struct hb { }
	internal struct hg { }
	internal struct hh { }
	internal struct hl { }
	internal struct hm { }
	internal struct hn { }
	internal struct ho { }
	internal struct hp { }
	internal struct hy { }
	internal struct hz { }
	internal struct ic { }
	internal struct ie { }
	internal unsafe struct ios_base { public uint _Fmtfl; }
	internal unsafe struct iu { public sbyte* _Next; }
	internal struct iz { }
	internal struct jr { }
	internal struct js { }
	internal struct jt { }
	internal struct ju { }
	internal struct jv { }
	internal struct jx { }
	internal struct ka { }
	internal unsafe struct kb { public int* _Ptr; }
	internal struct kd { }
	internal unsafe struct ke { public int* _Ptr; }
	internal unsafe struct kg { public global::genwordtype* _Ptr; }
	internal unsafe struct ki { public global::keystring* _Ptr; }
	internal struct kk { }
	internal struct kp { }
	internal struct kq { }
	internal unsafe struct kr { public tf* _Ptr; }
	internal unsafe struct ks { public th* _Ptr; }
	internal struct ku { }
	internal struct la { }
	internal unsafe struct ld { public sbyte* _Next; }
	internal struct le { }
	internal struct lf { }
	internal struct lg { }
	internal struct lh { }
	internal struct li { }
	internal struct lj { }
	internal struct lk { }
	internal unsafe struct ll { public float* _Ptr; }
	internal unsafe struct ln { public double* _Ptr; }
	internal unsafe struct lp { public int* _Ptr; }
	internal unsafe struct lr { public float* _Ptr; }
	internal unsafe struct lt { public float* _Ptr; }
	internal unsafe struct lv { public int* _Ptr; }
	internal unsafe struct ma { public float* _Ptr; }
	internal unsafe struct md { public int* _Ptr; }
	internal unsafe struct mf { public float* _Ptr; }
	internal unsafe struct mh { public float* _Ptr; }
	internal unsafe struct mj { public float* _Ptr; }
	internal unsafe struct mo { public int* _Ptr; }
	internal unsafe struct mr { public float* _Ptr; }
	internal unsafe struct mt { public int* _Ptr; }
	internal unsafe struct mv { public float* _Ptr; }
	internal unsafe struct mx { public int* _Ptr; }
	internal unsafe struct na { public float* _Ptr; }
	internal unsafe struct nf { public double* _Ptr; }
	internal unsafe struct nh { public double* _Ptr; }
	internal unsafe struct nk { public double* _Ptr; }
	internal struct ok { }
	internal struct ow { }
	internal struct ox { }
	internal struct oy { }
	internal struct oz { }
	internal struct pb { }
	internal struct pc { }
	internal unsafe struct pd { public tq* _Ptr; }
	internal struct ph { }
	internal struct pi { }
	internal struct qr { }
	internal struct qs { }
	internal struct qu { }
	internal struct qv { }
	internal struct qx { }
	internal struct qy { }
	internal struct ra { }
	internal struct rb { }
	internal struct rg { }
	internal unsafe struct rh { public global::mystingerentrytype* _Ptr; }
	internal struct rj { }
	internal unsafe struct rk { public global::myrollerentrytype* _Ptr; }
	internal struct rm { }
	internal struct ro { }
	internal struct rq { }
	internal struct rs { }
	internal struct tf { }
	internal struct tg { }
	internal struct th { }
	internal struct ti { }
	internal struct tj { }
	internal struct tk { }
	internal struct tl { }
	internal struct tn { }
	internal struct to { }
	internal struct tp { }
	internal struct tq { }
	internal struct tr { }
	internal struct ts { }
	internal struct tt { }
	internal struct tu { }
	internal struct tv { }
	internal struct tw { }
	internal struct tx { }
	internal struct ua { }
	internal struct ub { }
	internal struct ue { }
	internal struct uf { }
	internal struct ug { }
	internal struct uj { }
	internal struct uk { }
	internal struct ul { }
	internal struct um { }
	internal struct un { }
	internal unsafe struct ut { public sbyte* _Ptr; }
	internal unsafe struct zs { public tj* _Ptr; }
	internal unsafe struct zv { public to* _Ptr; }
	internal unsafe struct zy { public tl* _Ptr; }
}

namespace a
{
	internal struct bn { }
	internal struct bw { }
	internal struct cq { }
	internal struct jw { }
	internal struct nn { }
}

internal struct fentonwave { }
internal struct genwordtype { }
internal struct initializecommandsclass { }
internal struct it { }
internal struct keystring { }
internal struct keywordtype { }
internal struct mymeshentrytype { }
internal struct myrollerentrytype { }
internal struct mysparbuoyentrytype { }
internal struct mystingerentrytype { }
internal struct processcommandclass { }
internal struct readpipelaymodelclass { }
internal struct tessellation { }
