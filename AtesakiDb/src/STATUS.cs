/*
 * FAX number status codes. Each nonzero value is a distinct bit, so statuses can be OR-combined.
 */
namespace AtesakiDb {
    public enum STATUS{
        エラーなし = 0,
        FAX番号なし = 1,
        FAX番号桁数不足 = 2,
        FAX番号桁数過剰 =4,
        無効なFAX番号 = 8,
        差込文字数超過 = 16,
        Oから始まらないFAX番号 = 32,
        FAX番号重複 = 64,
        UnknownError = 128,
        文字化けの可能性 = 256,
        除外番号 = 512
        
    }
}
