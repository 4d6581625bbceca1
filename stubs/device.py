# Stand-in for the Wi-Fi relay switch in LAN mode, which can't be had here: python3 stubs/device.py <port>
import http.server, json, sys

seq = 0
state = 'off'


class Device(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        global seq, state
        if self.path != '/zeroconf/switch':
            return self.send_error(404)
        body = json.loads(self.rfile.read(int(self.headers['Content-Length'])))
        seq += 1
        state = body['data']['switch']
        print(body['deviceid'], state, flush=True)
        reply = json.dumps({'seq': seq, 'error': 0}).encode()
        self.send_response(200)
        self.send_header('Content-Length', str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)

    def log_message(self, *args):
        pass


http.server.HTTPServer(('127.0.0.1', int(sys.argv[1])), Device).serve_forever()
