/* Stand-in for the multiplexing relay, written on GnuTLS.
   Usage: relay CERTFILE KEYFILE PORT UPSTREAMHOST UPSTREAMPORT
   A TLS server on 127.0.0.1:PORT; for each connection it does the TLS handshake, connects to
   UPSTREAMHOST:UPSTREAMPORT (a SOCKS5 server) and pipes the plaintext both ways until either side closes. */
#include <errno.h>
#include <netdb.h>
#include <poll.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <sys/socket.h>
#include <gnutls/gnutls.h>

#define PRIORITY "NORMAL:+VERS-TLS1.0:+3DES-CBC:+ARCFOUR-128:+RSA:+MD5"

static gnutls_certificate_credentials_t cred;
static gnutls_priority_t priority;

static int connect_upstream(const char *host, const char *port)
{
    struct addrinfo hints, *res, *ai;
    int fd = -1;
    memset(&hints, 0, sizeof hints);
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &res) != 0) return -1;
    for (ai = res; ai != NULL; ai = ai->ai_next) {
        if ((fd = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol)) < 0) continue;
        if (connect(fd, ai->ai_addr, ai->ai_addrlen) == 0) break;
        close(fd);
        fd = -1;
    }
    freeaddrinfo(res);
    return fd;
}

static int write_all(int fd, const char *buffer, ssize_t length)
{
    ssize_t n;
    while (length > 0) {
        if ((n = write(fd, buffer, length)) < 0) {
            if (errno == EINTR) continue;
            return -1;
        }
        buffer += n;
        length -= n;
    }
    return 0;
}

static int send_all(gnutls_session_t session, const char *buffer, ssize_t length)
{
    ssize_t n;
    while (length > 0) {
        n = gnutls_record_send(session, buffer, length);
        if (n == GNUTLS_E_AGAIN || n == GNUTLS_E_INTERRUPTED) continue;
        if (n < 0) return -1;
        buffer += n;
        length -= n;
    }
    return 0;
}

static void serve(int client, const char *host, const char *port)
{
    gnutls_session_t session;
    char buffer[16384];
    ssize_t n;
    int upstream = -1, ret;

    gnutls_init(&session, GNUTLS_SERVER);
    gnutls_priority_set(session, priority);
    gnutls_credentials_set(session, GNUTLS_CRD_CERTIFICATE, cred);
    gnutls_transport_set_int(session, client);
    do ret = gnutls_handshake(session);
    while (ret < 0 && !gnutls_error_is_fatal(ret));
    if (ret < 0) {
        fprintf(stderr, "relay: handshake failed: %s\n", gnutls_strerror(ret));
        goto done;
    }
    if ((upstream = connect_upstream(host, port)) < 0) {
        fprintf(stderr, "relay: cannot connect to %s:%s\n", host, port);
        goto bye;
    }
    for (;;) {
        struct pollfd fds[2] = { { client, POLLIN, 0 }, { upstream, POLLIN, 0 } };
        if (gnutls_record_check_pending(session) == 0 && poll(fds, 2, -1) < 0) {
            if (errno == EINTR) continue;
            break;
        }
        if (gnutls_record_check_pending(session) > 0 || fds[0].revents) {
            n = gnutls_record_recv(session, buffer, sizeof buffer);
            if (n == 0 || (n < 0 && gnutls_error_is_fatal(n))) break;
            if (n > 0 && write_all(upstream, buffer, n) < 0) break;
        }
        if (fds[1].revents) {
            n = read(upstream, buffer, sizeof buffer);
            if (n < 0 && errno == EINTR) continue;
            if (n <= 0 || send_all(session, buffer, n) < 0) break;
        }
    }
bye:
    gnutls_bye(session, GNUTLS_SHUT_WR);
done:
    if (upstream >= 0) close(upstream);
    close(client);
    gnutls_deinit(session);
}

int main(int argc, char **argv)
{
    struct sockaddr_in address;
    int listener, client, one = 1, ret;

    if (argc != 6) {
        fprintf(stderr, "usage: relay CERTFILE KEYFILE PORT UPSTREAMHOST UPSTREAMPORT\n");
        return 2;
    }
    gnutls_certificate_allocate_credentials(&cred);
    if ((ret = gnutls_certificate_set_x509_key_file(cred, argv[1], argv[2], GNUTLS_X509_FMT_PEM)) < 0) {
        fprintf(stderr, "relay: %s: %s\n", argv[1], gnutls_strerror(ret));
        return 1;
    }
    if ((ret = gnutls_priority_init(&priority, PRIORITY, NULL)) < 0) {
        fprintf(stderr, "relay: priority: %s\n", gnutls_strerror(ret));
        return 1;
    }
    signal(SIGCHLD, SIG_IGN);
    signal(SIGPIPE, SIG_IGN);

    listener = socket(AF_INET, SOCK_STREAM, 0);
    setsockopt(listener, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
    memset(&address, 0, sizeof address);
    address.sin_family = AF_INET;
    address.sin_port = htons(atoi(argv[3]));
    address.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if (bind(listener, (struct sockaddr *)&address, sizeof address) < 0 || listen(listener, 16) < 0) {
        perror("relay: bind/listen");
        return 1;
    }
    for (;;) {
        if ((client = accept(listener, NULL, NULL)) < 0) {
            if (errno == EINTR) continue;
            perror("relay: accept");
            return 1;
        }
        if (fork() == 0) {
            close(listener);
            serve(client, argv[4], argv[5]);
            _exit(0);
        }
        close(client);
    }
}
