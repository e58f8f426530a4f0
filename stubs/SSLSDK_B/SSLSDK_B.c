/* Stand-in for the native SSL library SSLSDK_B, written on GnuTLS.
   The policy (SSLP*) and context (SSLC*) entry points called through DllImport by
   SSLNativeLibraryPolicy and SSLNativeLibraryContext; error codes as in SSLNativeLibraryErrors. */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <gnutls/gnutls.h>
#include <gnutls/x509.h>

enum { E_UNKNOWN = 2, E_CONNECTION_LOST = 5, E_EXPIRED = 14, E_NOT_YET_VALID = 15, E_NOT_TRUSTED = 16,
       E_COMMONNAME = 17, E_VERSION_REFUSED = 24, E_ALERT_FATAL = 27, E_BAD_MAC = 29, E_SOCKS5 = 31,
       E_NO_CRL = 43 };
enum { V_SSL2 = 1, V_SSL3 = 2, V_TLS1 = 4 };
enum { S_RC4_SHA = 1, S_RC4_MD5 = 2, S_3DES_SHA = 4 };
#define SLOTS 4

typedef int (*sslc_read_cb)(unsigned char *buffer, int max);
typedef int (*sslc_write_cb)(const unsigned char *buffer, int length);

typedef struct { int versions, suites, revocation; } policy_t;

typedef struct {
    gnutls_session_t session;
    gnutls_certificate_credentials_t cred;
    sslc_read_cb read;
    sslc_write_cb write;
    char *expected;
    int versions, revocation, handshaken;
    int exception, ints[SLOTS];
    char *strings[SLOTS];
    long long dates[SLOTS];
    char message[256];
} context_t;

/* ---------- policy ---------- */

void *SSLPCreate(void) { return calloc(1, sizeof(policy_t)); }

void SSLPDestroy(void *policy) { free(policy); }

int SSLPSetSslProtocolVersion(void *policy, int versionNumber, int clientAuthentication)
{
    (void)clientAuthentication;
    if (versionNumber < 0 || versionNumber > 2) return 1;
    ((policy_t *)policy)->versions |= 1 << versionNumber;
    return 0;
}

int SSLPSetCipherSuites(void *policy, const char *cipherSuites)
{
    int suites = 0;
    char *copy, *name, *save = NULL;
    if (cipherSuites == NULL || (copy = strdup(cipherSuites)) == NULL) return 1;
    for (name = strtok_r(copy, ":", &save); name != NULL; name = strtok_r(NULL, ":", &save)) {
        if (strcmp(name, "TLS_RSA_WITH_RC4_128_SHA") == 0) suites |= S_RC4_SHA;
        else if (strcmp(name, "TLS_RSA_WITH_RC4_128_MD5") == 0) suites |= S_RC4_MD5;
        else if (strcmp(name, "TLS_RSA_WITH_3DES_EDE_CBC_SHA") == 0) suites |= S_3DES_SHA;
        else { free(copy); return 1; }
    }
    free(copy);
    ((policy_t *)policy)->suites = suites;
    return 0;
}

int SSLPSetRevocationPolicy(void *policy, int revocationPolicy)
{
    if (revocationPolicy < 0 || revocationPolicy > 3) return 1;
    ((policy_t *)policy)->revocation = revocationPolicy;
    return 0;
}

/* ---------- error slots ---------- */

static void clear_error(context_t *c)
{
    int i;
    c->exception = 0;
    for (i = 0; i < SLOTS; i++) {
        c->ints[i] = 0;
        c->dates[i] = 0;
        free(c->strings[i]);
        c->strings[i] = NULL;
    }
    c->message[0] = 0;
}

static void fail(context_t *c, int code, const char *message)
{
    clear_error(c);
    c->exception = code;
    snprintf(c->message, sizeof c->message, "%s", message);
}

static void set_string(context_t *c, int slot, const char *s) { c->strings[slot] = strdup(s ? s : ""); }

static void version_refused(context_t *c, const char *message)
{
    fail(c, E_VERSION_REFUSED, message);
    if (c->versions & V_TLS1) set_string(c, 0, "TLSv1");
    else set_string(c, 0, c->versions == (V_SSL2 | V_SSL3) ? "SSLv2 | SSLv3" :
                          c->versions == V_SSL3 ? "SSLv3" : c->versions == V_SSL2 ? "SSLv2" : "");
}

static int is_io_error(int ret)
{
    return ret == GNUTLS_E_PULL_ERROR || ret == GNUTLS_E_PUSH_ERROR || ret == GNUTLS_E_PREMATURE_TERMINATION ||
           ret == GNUTLS_E_UNEXPECTED_PACKET_LENGTH;
}

/* Maps a GnuTLS error; handshake selects the protocol-version cases, otherwise bad MAC is 29. */
static void tls_fail(context_t *c, int ret, int handshake)
{
    if (is_io_error(ret)) fail(c, E_CONNECTION_LOST, gnutls_strerror(ret));
    else if (ret == GNUTLS_E_FATAL_ALERT_RECEIVED) {
        int alert = gnutls_alert_get(c->session);
        if (handshake && alert == GNUTLS_A_PROTOCOL_VERSION) version_refused(c, gnutls_strerror(ret));
        else {
            fail(c, E_ALERT_FATAL, gnutls_strerror(ret));
            c->ints[0] = alert;
            set_string(c, 1, gnutls_alert_get_name(alert));
        }
    } else if (handshake && ret == GNUTLS_E_UNSUPPORTED_VERSION_PACKET) version_refused(c, gnutls_strerror(ret));
    else if (!handshake && ret == GNUTLS_E_DECRYPTION_FAILED) fail(c, E_BAD_MAC, gnutls_strerror(ret));
    else fail(c, E_UNKNOWN, gnutls_strerror(ret));
}

/* ---------- transport ---------- */

static ssize_t pull(gnutls_transport_ptr_t p, void *buffer, size_t size)
{
    context_t *c = p;
    int n = c->read(buffer, size > 0x7fffffff ? 0x7fffffff : (int)size);
    if (n >= 0) return n;
    gnutls_transport_set_errno(c->session, n == -1 ? EAGAIN : EIO);
    return -1;
}

static int pull_timeout(gnutls_transport_ptr_t p, unsigned int ms)
{
    (void)p; (void)ms;
    return 1; /* let pull decide (it blocks or says EAGAIN) */
}

static ssize_t push(gnutls_transport_ptr_t p, const void *buffer, size_t size)
{
    context_t *c = p;
    int n = c->write(buffer, size > 0x7fffffff ? 0x7fffffff : (int)size);
    if (n >= 0) return n;
    gnutls_transport_set_errno(c->session, EIO);
    return -1;
}

/* ---------- context ---------- */

void SSLCDestroy(void *context)
{
    context_t *c = context;
    if (c == NULL) return;
    clear_error(c);
    if (c->session) gnutls_deinit(c->session);
    if (c->cred) gnutls_certificate_free_credentials(c->cred);
    free(c->expected);
    free(c);
}

void *SSLCCreate(void *policy, const char *expectedCommonName, sslc_read_cb read, sslc_write_cb write)
{
    policy_t *p = policy;
    context_t *c;
    char priority[160];
    const char *file = getenv("SSL_CERT_FILE");

    if (p == NULL || read == NULL || write == NULL || (c = calloc(1, sizeof *c)) == NULL) return NULL;
    c->read = read;
    c->write = write;
    c->versions = p->versions;
    c->revocation = p->revocation;
    if (expectedCommonName && (c->expected = strdup(expectedCommonName)) == NULL) goto error;

    if (gnutls_certificate_allocate_credentials(&c->cred) < 0) { c->cred = NULL; goto error; }
    gnutls_certificate_set_x509_system_trust(c->cred);
    if (file && *file) gnutls_certificate_set_x509_trust_file(c->cred, file, GNUTLS_X509_FMT_PEM);

    if (gnutls_init(&c->session, GNUTLS_CLIENT) < 0) { c->session = NULL; goto error; }
    snprintf(priority, sizeof priority, "NONE:+VERS-TLS1.0:+RSA:+COMP-NULL:+SIGN-ALL%s%s%s%s",
             p->suites & (S_RC4_SHA | S_RC4_MD5) ? ":+ARCFOUR-128" : "",
             p->suites & S_3DES_SHA ? ":+3DES-CBC" : "",
             p->suites & (S_RC4_SHA | S_3DES_SHA) ? ":+SHA1" : "",
             p->suites & S_RC4_MD5 ? ":+MD5" : "");
    /* Without TLSv1.0 nothing can be offered; SSLCHandshake then fails before sending anything. */
    if ((c->versions & V_TLS1) && gnutls_priority_set_direct(c->session, priority, NULL) < 0) goto error;
    if (gnutls_credentials_set(c->session, GNUTLS_CRD_CERTIFICATE, c->cred) < 0) goto error;
    if (c->expected && strspn(c->expected, "0123456789.:") != strlen(c->expected))
        gnutls_server_name_set(c->session, GNUTLS_NAME_DNS, c->expected, strlen(c->expected));
    gnutls_transport_set_ptr(c->session, c);
    gnutls_transport_set_pull_function(c->session, pull);
    gnutls_transport_set_pull_timeout_function(c->session, pull_timeout);
    gnutls_transport_set_push_function(c->session, push);
    gnutls_handshake_set_timeout(c->session, 0);
    snprintf(c->message, sizeof c->message, "no error");
    return c;
error:
    SSLCDestroy(c);
    return NULL;
}

/* Common name of the subject (issuer != 0: of the issuer), or the whole DN when there is none. */
static char *cert_name(gnutls_x509_crt_t crt, int issuer)
{
    char buffer[1024];
    size_t size = sizeof buffer;
    int ret = issuer ? gnutls_x509_crt_get_issuer_dn_by_oid(crt, GNUTLS_OID_X520_COMMON_NAME, 0, 0, buffer, &size)
                     : gnutls_x509_crt_get_dn_by_oid(crt, GNUTLS_OID_X520_COMMON_NAME, 0, 0, buffer, &size);
    if (ret < 0) {
        size = sizeof buffer;
        ret = issuer ? gnutls_x509_crt_get_issuer_dn(crt, buffer, &size) : gnutls_x509_crt_get_dn(crt, buffer, &size);
    }
    return strdup(ret < 0 ? "" : buffer);
}

static int verify_server(context_t *c)
{
    unsigned int status = 0, count = 0;
    const gnutls_datum_t *certs = gnutls_certificate_get_peers(c->session, &count);
    gnutls_x509_crt_t crt;
    time_t now = time(NULL), from, until;

    if (certs == NULL || count == 0) { fail(c, E_NOT_TRUSTED, "no server certificate"); return 1; }
    if (gnutls_x509_crt_init(&crt) < 0) { fail(c, E_UNKNOWN, "out of memory"); return 1; }
    if (gnutls_x509_crt_import(crt, &certs[0], GNUTLS_X509_FMT_DER) < 0) {
        gnutls_x509_crt_deinit(crt);
        fail(c, E_NOT_TRUSTED, "cannot parse the server certificate");
        return 1;
    }
    from = gnutls_x509_crt_get_activation_time(crt);
    until = gnutls_x509_crt_get_expiration_time(crt);

    if (gnutls_certificate_verify_peers2(c->session, &status) < 0 ||
        (status & ~(GNUTLS_CERT_INVALID | GNUTLS_CERT_EXPIRED | GNUTLS_CERT_NOT_ACTIVATED))) {
        fail(c, E_NOT_TRUSTED, "server certificate not trusted");
        c->strings[0] = cert_name(crt, 1);
    } else if ((status & (GNUTLS_CERT_EXPIRED | GNUTLS_CERT_NOT_ACTIVATED)) || now > until || now < from) {
        int expired = (status & GNUTLS_CERT_EXPIRED) || now > until;
        fail(c, expired ? E_EXPIRED : E_NOT_YET_VALID,
             expired ? "server certificate expired" : "server certificate not yet valid");
        c->strings[0] = cert_name(crt, 0);
        c->dates[1] = (long long)from * 1000;
        c->dates[2] = (long long)until * 1000;
    } else if (c->expected && !gnutls_x509_crt_check_hostname(crt, c->expected)) {
        fail(c, E_COMMONNAME, "server certificate common name does not match");
        c->strings[0] = cert_name(crt, 0);
        set_string(c, 1, c->expected);
    } else if (c->revocation == 3) {
        fail(c, E_NO_CRL, "no CRL available");
    }
    gnutls_x509_crt_deinit(crt);
    return c->exception != 0;
}

int SSLCHandshake(void *context)
{
    context_t *c = context;
    int ret;
    if (!(c->versions & V_TLS1)) { version_refused(c, "no protocol version that can be offered"); return 1; }
    do ret = gnutls_handshake(c->session);
    while (ret < 0 && !gnutls_error_is_fatal(ret));
    if (ret < 0) { tls_fail(c, ret, 1); return 1; }
    c->handshaken = 1;
    return verify_server(c);
}

int SSLCEncrypt(void *context, const signed char *data, int length)
{
    context_t *c = context;
    int sent = 0, ret;
    while (sent < length) {
        ret = gnutls_record_send(c->session, data + sent, length - sent);
        if (ret == GNUTLS_E_AGAIN || ret == GNUTLS_E_INTERRUPTED) continue;
        if (ret < 0) {
            if (ret == GNUTLS_E_PUSH_ERROR) fail(c, E_CONNECTION_LOST, gnutls_strerror(ret));
            else fail(c, E_UNKNOWN, gnutls_strerror(ret));
            return 1;
        }
        sent += ret;
    }
    return 0;
}

int SSLCDecrypt(void *context, signed char *buffer, int length)
{
    context_t *c = context;
    int ret = gnutls_record_recv(c->session, buffer, length);
    if (ret > 0) return ret;
    if (ret == 0) return -1;
    if (ret == GNUTLS_E_AGAIN || ret == GNUTLS_E_INTERRUPTED || ret == GNUTLS_E_REHANDSHAKE ||
        ret == GNUTLS_E_WARNING_ALERT_RECEIVED) return 0;
    tls_fail(c, ret, 0);
    return -2;
}

/* Reads exactly size bytes from inside the tunnel: 0 ok, 1 failed (error set). */
static int read_exact(context_t *c, unsigned char *buffer, int size)
{
    int got = 0, ret;
    while (got < size) {
        ret = gnutls_record_recv(c->session, buffer + got, size - got);
        if (ret > 0) got += ret;
        else if (ret == 0) { fail(c, E_SOCKS5, "SOCKS5 reply cut short"); c->ints[0] = 11; return 1; }
        else if (ret == GNUTLS_E_AGAIN || ret == GNUTLS_E_INTERRUPTED || ret == GNUTLS_E_REHANDSHAKE ||
                 ret == GNUTLS_E_WARNING_ALERT_RECEIVED) continue;
        else { tls_fail(c, ret, 0); return 1; }
    }
    return 0;
}

static int socks5_fail(context_t *c, int reply)
{
    fail(c, E_SOCKS5, "SOCKS5 request failed");
    c->ints[0] = reply;
    return 1;
}

int SSLCMultiplexedHandshake(void *context, const char *host, int port)
{
    context_t *c = context;
    unsigned char buffer[262];
    size_t length = host ? strlen(host) : 0;
    int skip;

    if (SSLCHandshake(c) != 0) return 1;
    if (host == NULL || length == 0 || length > 255) { fail(c, E_UNKNOWN, "bad SOCKS5 host name"); return 1; }
    if (SSLCEncrypt(c, (const signed char *)"\x05\x01\x00", 3) != 0) return 1;
    if (read_exact(c, buffer, 2) != 0) return 1;
    if (buffer[0] != 5 || buffer[1] != 0) return socks5_fail(c, 10);

    buffer[0] = 5; buffer[1] = 1; buffer[2] = 0; buffer[3] = 3; buffer[4] = (unsigned char)length;
    memcpy(buffer + 5, host, length);
    buffer[5 + length] = (unsigned char)(port >> 8);
    buffer[6 + length] = (unsigned char)port;
    if (SSLCEncrypt(c, (const signed char *)buffer, (int)length + 7) != 0) return 1;

    if (read_exact(c, buffer, 4) != 0) return 1;
    if (buffer[0] != 5) return socks5_fail(c, 10);
    if (buffer[1] != 0) return socks5_fail(c, buffer[1]);
    if (buffer[3] == 1) skip = 4;
    else if (buffer[3] == 4) skip = 16;
    else if (buffer[3] == 3) {
        if (read_exact(c, buffer, 1) != 0) return 1;
        skip = buffer[0];
    } else return socks5_fail(c, 8);
    return read_exact(c, buffer, skip + 2); /* bound address and port */
}

int SSLCClose(void *context)
{
    context_t *c = context;
    int ret;
    if (!c->handshaken) return 0;
    do ret = gnutls_bye(c->session, GNUTLS_SHUT_WR);
    while (ret == GNUTLS_E_AGAIN || ret == GNUTLS_E_INTERRUPTED);
    if (ret < 0) {
        fail(c, ret == GNUTLS_E_PUSH_ERROR ? E_CONNECTION_LOST : E_UNKNOWN, gnutls_strerror(ret));
        return 1;
    }
    return 0;
}

int SSLCGetExceptionNumber(void *context) { return ((context_t *)context)->exception; }

int SSLCGetIntErrorParameter(void *context, int slot)
{
    return slot >= 0 && slot < SLOTS ? ((context_t *)context)->ints[slot] : 0;
}

const char *SSLCGetStringErrorParameter(void *context, int slot)
{
    return slot >= 0 && slot < SLOTS ? ((context_t *)context)->strings[slot] : NULL;
}

long long SSLCGetDateErrorParameter(void *context, int slot)
{
    return slot >= 0 && slot < SLOTS ? ((context_t *)context)->dates[slot] : 0;
}

const char *SSLCGetLastErrorMessage(void *context) { return ((context_t *)context)->message; }
